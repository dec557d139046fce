/*
 * Image effect that draws the camera image through a distortion shader, passing the distortion
 * texture, the scale, and intensity and yOffset each divided by 1000. The material is created on
 * first use, hidden and unsaved. BootUp animates intensity, and DistortionController scrolls
 * yOffset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DistortionEffect : EffectBase
{
    public Shader shader;
    Material shaderMaterial;

    public Texture2D distortionTexture;
    public float intensity = 0.15f;
    public float yOffset = 0.15f;

    public float scale = 1;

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
        // Clamp wrap mode makes samples pushed past the image edge repeat the edge pixel instead
        // of the opposite side.
        source.wrapMode = TextureWrapMode.Clamp;

        // Inspector values are in thousandths, so an intensity of 0.15 reaches the shader as
        // 0.00015.
        ShaderMaterial.SetFloat("_Intensity", intensity / 1000);
        ShaderMaterial.SetTexture("_DistortionTexture", distortionTexture);
        ShaderMaterial.SetFloat("_yOffset", yOffset / 1000);
        ShaderMaterial.SetFloat("_Scale", scale);
        Graphics.Blit(source, destination, ShaderMaterial);
    }
}
