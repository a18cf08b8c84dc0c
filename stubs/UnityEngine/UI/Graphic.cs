// Stand-in for Unity UI's (uGUI) Graphic, the base of drawn UI elements. A stand-in, not Unity's code: nothing is drawn.
namespace UnityEngine.UI {
	public abstract class Graphic : MonoBehaviour {
		public virtual Color color { get; set; } = Color.white;
	}
}
