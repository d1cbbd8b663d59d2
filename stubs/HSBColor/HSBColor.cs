// Stand-in for the HSBColor utility: a colour as hue, saturation, brightness and alpha, each from 0 to 1, with the
// conversions to and from RGB.
using UnityEngine;

public struct HSBColor {
	public float h;
	public float s;
	public float b;
	public float a;

	public HSBColor(float h, float s, float b, float a) {
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}

	public static HSBColor FromColor(Color color) {
		float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
		float min = Mathf.Min(color.r, Mathf.Min(color.g, color.b));
		float delta = max - min;
		float hue = 0f;
		if (delta > 0f) {
			if (max == color.r) {
				hue = (color.g - color.b) / delta;
			} else if (max == color.g) {
				hue = 2f + (color.b - color.r) / delta;
			} else {
				hue = 4f + (color.r - color.g) / delta;
			}
			hue /= 6f;
			if (hue < 0f) {
				hue += 1f;
			}
		}
		return new HSBColor(hue, max > 0f ? delta / max : 0f, max, color.a);
	}

	public Color ToColor() {
		float sector = (h - (float)System.Math.Floor(h)) * 6f;
		int i = (int)System.Math.Floor(sector);
		float f = sector - i;
		float p = b * (1f - s);
		float q = b * (1f - s * f);
		float t = b * (1f - s * (1f - f));
		switch (i % 6) {
		case 0: return new Color(b, t, p, a);
		case 1: return new Color(q, b, p, a);
		case 2: return new Color(p, b, t, a);
		case 3: return new Color(p, q, b, a);
		case 4: return new Color(t, p, b, a);
		default: return new Color(b, p, q, a);
		}
	}
}
