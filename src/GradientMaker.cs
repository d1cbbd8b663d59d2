/*
 * Rebuilds a one-pixel-wide vertical gradient texture every Update, in edit mode as well, and
 * hands it to testMaterial if one is set. The texture is created when missing and recreated
 * whenever Height changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GradientMaker : MonoBehaviour
{
	public int Height = 32;

	public Color ColorTop = Color.red;

	public Color ColorBottom = Color.blue;

	public AnimationCurve curve = new AnimationCurve(new Keyframe[]
	{
		new Keyframe(0f, 0f),
		new Keyframe(1f, 1f)
	});

	public Texture2D Gradient;

	public Material testMaterial;

	private int CurrentHeight;

	private void Update()
	{
		if (Gradient == null)
		{
			Gradient = new Texture2D(1, Height);
			CurrentHeight = Height;
		}
		// Height changed since the last build, so the old texture has the wrong row count and is
		// replaced.
		if (CurrentHeight != Height)
		{
			Gradient = new Texture2D(1, Height);
			CurrentHeight = Height;
		}
		CreateGradientTex(Gradient);
		if (testMaterial)
		{
			testMaterial.mainTexture = Gradient;
		}
	}

	private void CreateGradientTex(Texture2D inTexture)
	{
		inTexture.name = "[Generated] Gradient Texture";
		inTexture.hideFlags = HideFlags.HideAndDontSave;
		for (int i = 0; i < inTexture.height; i++)
		{
			// Row i maps to t = i/(height-1). Example: height 32 gives 0 at row 0 (ColorBottom)
			// and 1 at row 31 (ColorTop). The curve output is clamped, so overshooting keys cannot
			// extrapolate the colours.
			inTexture.SetPixel(0, i, Color.Lerp(ColorBottom, ColorTop, Mathf.Clamp01(curve.Evaluate((float)i / (float)(inTexture.height - 1)))));
		}
		inTexture.Apply();
	}
}
