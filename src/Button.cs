/// <summary>
/// Empty MonoBehaviour base class whose virtual FakeClick does nothing unless a subclass overrides
/// it.
/// </summary>
public class Button : UnityEngine.MonoBehaviour {
    public Button() {
    }
    public virtual void FakeClick() {
    }
}
