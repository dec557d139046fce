using UnityEngine;

[ExecuteInEditMode]
public class ChromaticAbberationEffect : EffectBase
{
	/// <summary>
	/// Assigned in the Inspector; the material is built from it on first use.
	/// </summary>
	public Shader shader;
	Material shaderMaterial;

	public Texture2D distortionTexture;
	public float offset = 0.002f;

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
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		// Clamp wrapping keeps the sampling offsets from picking up pixels from the opposite edge.
		source.wrapMode = TextureWrapMode.Clamp;

		// The Inspector value is divided by 1000, so the default 0.002 reaches the shader as
		// 0.000002.
		ShaderMaterial.SetFloat("_Offset", offset / 1000);
		ShaderMaterial.SetTexture("_DistortionTexture", distortionTexture);
		Graphics.Blit(source, destination, ShaderMaterial);
	}
}
