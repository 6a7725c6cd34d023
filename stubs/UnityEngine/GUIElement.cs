// Stand-in for the Unity engine: screen-space GUI elements (textures and texts). They keep their values and
// draw nothing; HitTest tells whether a screen point falls on the element.
using System;

namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		/// <summary>False when the element is disabled or its object inactive.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			return enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition);
		}

		/// <summary>The element's rectangle in pixels from the bottom-left corner.</summary>
		public virtual Rect GetScreenRect()
		{
			return new Rect(transform.position.x * Screen.width, transform.position.y * Screen.height, 0f, 0f);
		}
	}

	public class GUITexture : GUIElement
	{
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
		public Texture texture { get; set; }

		/// <summary>Position and scale are screen fractions; the pixel inset is added in pixels.</summary>
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = Collider.LossyScale(transform);
			Rect i = pixelInset;
			return new Rect(p.x * Screen.width + i.x, p.y * Screen.height + i.y,
				s.x * Screen.width + i.width, s.y * Screen.height + i.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text { get; set; } = "";
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
		public Font font { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public Material material { get; set; }

		/// <summary>A rectangle of 10 by 20 pixels a character, placed around the anchor point as the anchor says.</summary>
		public override Rect GetScreenRect()
		{
			float w = 10f * Math.Max(1, text == null ? 0 : text.Length), h = 20f;
			int column = (int)anchor % 3, row = (int)anchor / 3;
			Rect at = base.GetScreenRect();
			return new Rect(at.x - w * column / 2f, at.y - h * (2 - row) / 2f, w, h);
		}
	}

	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight,
		MiddleLeft, MiddleCenter, MiddleRight,
		LowerLeft, LowerCenter, LowerRight
	}

	public enum TextAlignment
	{
		Left, Center, Right
	}
}
