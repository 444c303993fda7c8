// Stand-in for the NGUI kit: widgets (UIWidget, UISprite, UILabel), UIAtlas and UIPanel keep their values; nothing is drawn.
using UnityEngine;

/// <summary>Base of the drawn elements: colour (alpha is its a), size and depth.</summary>
public class UIWidget : MonoBehaviour
{
	public Color color = new Color32(255, 255, 255, 255);
	public int width = 100;
	public int height = 100;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}
}

/// <summary>A sprite from an atlas.</summary>
public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

/// <summary>A text label.</summary>
public class UILabel : UIWidget
{
	public string text = "";
}

/// <summary>The atlas a sprite comes from; only its name is read.</summary>
public class UIAtlas : MonoBehaviour
{
}

/// <summary>A panel; its alpha fades everything under it.</summary>
public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}
