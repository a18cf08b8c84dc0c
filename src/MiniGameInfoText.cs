/*
 * Builds a white, shadowed NGUI label as a child of its object and uses the object's own name as
 * the text, so the name must be set before the component is enabled.
 */
using UnityEngine;

public class MiniGameInfoText : MonoBehaviour
{
    protected UILabel miniGameInfoLabel;

    /// <summary>
    /// Runs on every enable, but only the first adds the child label.
    /// </summary>
    void OnEnable()
    {
        string theName = gameObject.name;
        if (miniGameInfoLabel == null)
        {
            Init(theName);
        }
    }

    /// <summary>
    /// Virtual so a subclass can style the label differently. The label is 160 wide with
    /// ResizeHeight, so long text wraps and the label grows taller.
    /// </summary>
    public virtual void Init(string theName)
    {
        miniGameInfoLabel = NGUITools.AddChild<UILabel>(gameObject);
        miniGameInfoLabel.ambigiousFont = VisualBank.instance.inGameUIFont;
        miniGameInfoLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        miniGameInfoLabel.width = 160;
        miniGameInfoLabel.fontSize = 12;
        miniGameInfoLabel.effectStyle = UILabel.Effect.Shadow;
        miniGameInfoLabel.effectColor = new Color(0, 0, 0, 0.5f);
        miniGameInfoLabel.effectDistance = new Vector2(0.5f, 0.5f);
        miniGameInfoLabel.keepCrispWhenShrunk = UILabel.Crispness.Always;
        miniGameInfoLabel.text = theName;
        miniGameInfoLabel.color = new Color(1f, 1f, 1f);

        miniGameInfoLabel.transform.localPosition = Vector3.zero;
    }
}
