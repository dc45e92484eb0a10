// Stand-in for Unity's UI package: texts, images and buttons keep what the scripts set; nothing
// is drawn.
namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Text : Graphic {
		public string text = string.Empty;
		public int fontSize = 14;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public struct ColorBlock {
		public Color pressedColor;
	}

	public class Button : Behaviour {
		public ColorBlock colors;
	}
}
