// Stand-in for Unity's UI (UnityEngine.UI): a Text holds its string; a Button calls what the scene
// wires to its onClick when the host clicks it.
namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}

	public class Button : Component {
		public System.Action onClick;
	}
}
