// Stand-in for Unity's UI (not rebuilt): an Image shows a sprite, a Text shows its text.
namespace UnityEngine.UI
{
	public class Image : Component { public Sprite sprite; }
	public class Text : Component { public string text = ""; }
}
