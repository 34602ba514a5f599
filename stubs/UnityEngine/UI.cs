// Stand-in for the Unity engine: the UI components the menu scripts set. Nothing is drawn; the host prints what they hold.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class InputField : Behaviour {
		public string text = "";
	}
}
