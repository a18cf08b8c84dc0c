/*
 * Moves any lightning strike that enters while not striking to local position (2.25, 0.5).
 */
using UnityEngine;

public class LightningEventTrigger : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "LightningStrike" && other.GetComponent<LightningStrike>().striking == false)
        {
            other.transform.localPosition = new Vector3(2.25f, 0.5f, 0f);
        }
    }
}
