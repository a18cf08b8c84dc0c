using UnityEngine;

/// <summary>
/// Holds label, box and arrow references but does nothing each frame.
/// </summary>
public class TextBox : MonoBehaviour
{
    UILabel theLabel;
    UI2DSprite theBox;
    UI2DSprite theArrow;

    // Update is called once per frame
    void Update()
    {

    }
}
