// Stand-in for NGUI 2's widgets: UIWidget, UISprite (with its Type), UISlicedSprite, UILabel and
// UITexture. They hold what the scripts set (text, colour, sprite name, fill, uv rect); nothing is
// drawn, the host prints labels as text.
using UnityEngine;

/// <summary>Base of everything NGUI draws: a colour whose alpha is the widget's alpha.</summary>
public abstract class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
}

/// <summary>A sprite of an atlas, named by spriteName; fillAmount is the visible part (0 to 1).</summary>
public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled }

	[SerializeField] Type mType = Type.Simple;
	public string spriteName;
	public float fillAmount = 1f;

	public virtual Type type { get { return mType; } set { mType = value; } }
}

/// <summary>A sprite drawn nine-sliced.</summary>
public class UISlicedSprite : UISprite
{
	public override Type type { get { return Type.Sliced; } }
}

/// <summary>A line of text.</summary>
public class UILabel : UIWidget
{
	public string text = "";
}

/// <summary>A widget showing a whole texture; uvRect is the part of it shown.</summary>
public class UITexture : UIWidget
{
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}
