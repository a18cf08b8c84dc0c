/*
 * Rounds a BoxCollider2D's offset and size to the nearest multiple of snapValue, which defaults to
 * 1/64. Nothing in this class calls ColliderSnap, and it does nothing when no BoxCollider2D is
 * attached.
 */
using UnityEngine;

public class ColliderSnapScript : MonoBehaviour
{
    public float snapValue = 1.0f/64f;

    public void ColliderSnap()
    {
        // A missing component makes this test false, so the method returns without changes.
        if (base.gameObject.GetComponent<BoxCollider2D>())
        {
            BoxCollider2D boxCollider = (BoxCollider2D)base.gameObject.GetComponent(typeof(BoxCollider2D));

            Vector2 newOffsetV;
            newOffsetV = new Vector2();

            float newX = boxCollider.offset.x;
            float newY = boxCollider.offset.y;

            if (newX >= 0)
            {
                newX = Mathf.Round(newX / snapValue) * snapValue;
            }
            else
            {
                // Negative offsets are rounded on their absolute value and the sign is put back,
                // so -x snaps to the negative of what x snaps to. For example, -0.02 / 0.015625 =
                // 1.28, which rounds to 1, giving -0.015625.
                newX = Mathf.Round(Mathf.Abs(newX) / snapValue) * -snapValue;
            }

            if (newY >= 0)
            {
                newY = Mathf.Round(newY / snapValue) * snapValue;
            }
            else
            {
                newY = Mathf.Round(Mathf.Abs(newY) / snapValue) * -snapValue;
            }

            newOffsetV = new Vector2(newX, newY);

            boxCollider.offset = newOffsetV;


            Vector2 newSizeV;
            newSizeV = new Vector2();

            float newSizeX = boxCollider.size.x;
            float newSizeY = boxCollider.size.y;

            // Sizes are rounded directly; for example, 0.5 / 0.015625 = 32 exactly, so a size of
            // 0.5 is kept.
            newSizeX = Mathf.Round(newSizeX / snapValue) * snapValue;
            newSizeY = Mathf.Round(newSizeY / snapValue) * snapValue;

            newSizeV = new Vector2(newSizeX, newSizeY);

            boxCollider.size = newSizeV;
        }
    }



}
