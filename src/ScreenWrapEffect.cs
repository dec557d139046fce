using UnityEngine;

/// <summary>
/// This class derives from MonoBehaviour directly, not from EffectBase, so code that looks for
/// EffectBase will not find it.
/// </summary>
[ExecuteInEditMode]
public class ScreenWrapEffect : MonoBehaviour
{
    public Shader shader;
    Material shaderMaterial;

    public float yOffset = 0.15f;
    public float xOffset = 0.15f;

    protected Material ShaderMaterial
    {
        get
        {
            if (shaderMaterial == null)
            {
                shaderMaterial = new Material(shader);
                shaderMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return shaderMaterial;
        }
    }

    // The hidden material is freed here and built again on next use.
    void OnDisable()
    {
        if (shaderMaterial != null)
            DestroyImmediate(shaderMaterial);
    }


	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // Clamping keeps the shifted image from wrapping round at the screen edges.
        source.wrapMode = TextureWrapMode.Clamp;

        // Both offsets are divided by 1000, so the default 0.15 becomes 0.00015 in UV units.
        ShaderMaterial.SetFloat("_yOffset", yOffset / 1000);
        ShaderMaterial.SetFloat("_xOffset", xOffset / 1000);
        Graphics.Blit(source, destination, ShaderMaterial);
    }
}
