/*
 * Same label builder as MiniGameInfoText but smaller: a 125-wide, size-10 label whose text is the
 * object's name, created once on first enable.
 */
using UnityEngine;

public class PlayerTipsText : MonoBehaviour
{
    protected UILabel playerTipsLabel;

    void OnEnable()
    {
        string theName = gameObject.name;
        if (playerTipsLabel == null)
        {
            Init(theName);
        }
    }

    public virtual void Init(string theName)
    {
        playerTipsLabel = NGUITools.AddChild<UILabel>(gameObject);
        playerTipsLabel.ambigiousFont = VisualBank.instance.inGameUIFont;
        // The TopRight pivot pins the label's top-right corner to the parent's origin, so text
        // extends to the left and wraps downward.
        playerTipsLabel.pivot = UIWidget.Pivot.TopRight;
        playerTipsLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
        playerTipsLabel.width = 125;
        playerTipsLabel.fontSize = 10;
        playerTipsLabel.effectStyle = UILabel.Effect.Shadow;
        playerTipsLabel.effectColor = new Color(0, 0, 0, 0.5f);
        playerTipsLabel.effectDistance = new Vector2(0.5f, 0.5f);
        playerTipsLabel.keepCrispWhenShrunk = UILabel.Crispness.Always;
        playerTipsLabel.text = theName;
        playerTipsLabel.color = new Color(1f, 1f, 1f);

        playerTipsLabel.transform.localPosition = Vector3.zero;
    }
}
