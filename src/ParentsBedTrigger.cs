using UnityEngine;

/// <summary>
/// Trigger that puts Dad into the linked bed when his collider enters it.
/// </summary>
public class ParentsBedTrigger : MonoBehaviour
{
    public ParentsBed parentsBed;

    //Put dad in bed when he reaches it
    void OnTriggerEnter2D(Collider2D other)
    {
        Dad theDad = other.gameObject.GetComponent<Dad>();

        if (theDad != null)
        {
            theDad.GetInBed(parentsBed);
        }
    }
}
