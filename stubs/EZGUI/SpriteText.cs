// Stand-in for the EZGUI library: SpriteText, a text label.
using UnityEngine;

/// <summary>
/// Keeps label text and color; hiding switches its renderer off.
/// </summary>
public class SpriteText : MonoBehaviour
{
	public string text = string.Empty;
	public Color color;
	public bool ignoreClipping;

	private bool hidden;

	public string Text
	{
		get { return text; }
		set { text = value ?? string.Empty; }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void Hide(bool tf)
	{
		hidden = tf;
		Renderer r = renderer;
		if (r != null)
		{
			r.enabled = !tf;
		}
	}

	public bool IsHidden()
	{
		return hidden;
	}
}
