// Stand-in for Unity's engine: the UI components and TextMesh (values only, nothing is drawn).
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		/// <summary>
		/// Returns this object's own Image, whereas Unity returns the button's target graphic as an
		/// Image.
		/// </summary>
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Canvas : Behaviour
	{
	}

	public class CanvasScaler : Behaviour
	{
		public enum ScreenMatchMode
		{
			MatchWidthOrHeight,
			Expand,
			Shrink
		}

		public ScreenMatchMode screenMatchMode;
		public float matchWidthOrHeight;
	}
}

namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
