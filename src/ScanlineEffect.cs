/*
 * Image effect that draws the camera image through a scanline shader, passing a tiled scanline
 * texture, a tint colour, speed, distortion intensity and an offset that Update moves by speed per
 * second.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScanlineEffect : EffectBase
{
	public Shader shader;
	Material shaderMaterial;

	public Texture2D scanLineTexture;
	public float speed = -30;
	public int tiling = 32;
	public Color color = Color.black;
	float offset = 1;
	public float distortionIntensity = 1;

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
		// The offset starts at 1 and is never wrapped; for example, speed -30 brings it to -1799
		// after one minute.
		offset += Time.deltaTime * speed;
	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		ShaderMaterial.SetTexture("_ScanlineTexture", scanLineTexture);
		ShaderMaterial.SetFloat("_Speed", speed);
		ShaderMaterial.SetFloat("_Offset", offset);
		ShaderMaterial.SetFloat("_DistortionIntesity", distortionIntensity);
		// The integer tiling count reaches the shader as a float.
		ShaderMaterial.SetFloat("_Tiling", tiling);
		ShaderMaterial.color = color;

		Graphics.Blit(source, destination, ShaderMaterial);
	}
}
