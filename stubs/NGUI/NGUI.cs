// Stand-in for the NGUI asset: the widgets the menus read and write, NGUITools.SetActiveSelf and the touch position.
// NGUI's UICamera sends OnClick, OnPress and OnDrag to the touched object: the start (host/) does that part.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Vector3 worldCenter { get { return transform.position; } }
}

public class UISprite : UIWidget
{
	public float alpha = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIButton : MonoBehaviour
{
}

public static class NGUITools
{
	public static void SetActiveSelf(GameObject go, bool state) { go.SetActive(state); }
}

public static class UICamera
{
	public static Vector2 lastTouchPosition;
}
