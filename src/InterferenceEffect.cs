/*
 * Image effect that draws the camera image through an interference shader, passing speed, a
 * scrolling offset, intensity, band thickness, spacing and a tint colour. Update moves the offset
 * by speed per second and keeps it between 50000 and 150000.
 */
using UnityEngine;

[ExecuteInEditMode]
public class InterferenceEffect : EffectBase
{
	public Shader shader;
	Material shaderMaterial;

	public float intensity = 0.15f;
	public float speed = -30;
	public int bandThickness = 2;
	public int spacing = 6;
	public Color color = Color.black;
	float offset = 100000;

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
		offset += Time.deltaTime * speed;
		// Each wrap shifts the offset by 50000. At speed -30, 100000 falls to 50000 in about 28
		// minutes and then jumps back to about 100000.
		if (offset < 50000)
			offset += 50000;
		if (offset > 150000)
			offset -= 50000;
	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		// Each frame, before use, intensity is clamped to 0..1 and thickness and spacing to at
		// least 0; the clamped values are written back to the fields.
		intensity = Mathf.Clamp01 (intensity);
		bandThickness = Mathf.Max (bandThickness, 0);
		spacing = Mathf.Max (spacing, 0);

		ShaderMaterial.SetFloat("_Speed", speed);
		ShaderMaterial.SetFloat("_Offset", offset);
		ShaderMaterial.SetFloat("_Intensity", intensity);
		ShaderMaterial.SetFloat("_Spacing", spacing);
		ShaderMaterial.SetFloat("_BandThickness", bandThickness);
		ShaderMaterial.color = color;

		Graphics.Blit(source, destination, ShaderMaterial);
	}
}
