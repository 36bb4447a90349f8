// Stand-in for Unity's UI (UnityEngine.UI), not Unity's code: what the game sets on its screens.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic {}

	public class Button : MonoBehaviour
	{
		public Image image;
	}
}
