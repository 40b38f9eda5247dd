// Stand-in for Unity's UI components (UnityEngine.UI): they only keep what they are set to, so the
// host can read it.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public RectTransform rectTransform = new RectTransform();
	}

	public class Text : Graphic
	{
		public string text = "";
		public Color color;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class InputField : MonoBehaviour
	{
		public string text = "";
	}
}
