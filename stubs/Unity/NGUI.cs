// Stand-in for NGUI: the widgets' fields that the app sets, and NGUITools.AddChild. Nothing is
// drawn; the host delivers the taps (OnClick) that NGUI's UICamera would.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
	public UIFont bitmapFont;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public UIAtlas atlas;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
}

public class UIPanel : MonoBehaviour {}

public class UIFont : MonoBehaviour {}

public class UIAtlas : MonoBehaviour {}

public static class NGUITools
{
	// A copy of the prefab under parent, at the parent's origin.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var child = Engine.Clone(prefab, parent.transform);
		child.transform.localPosition = new Vector3();
		child.transform.localScale = new Vector3(1, 1, 1);
		return child;
	}
}
