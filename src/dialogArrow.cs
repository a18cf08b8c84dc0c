/*
 * Steps the arrow by downVector in its own axes each frame, and snaps it back to its starting
 * position once its local y is 10 below the start.
 */
using UnityEngine;
public class dialogArrow : MonoBehaviour
    {
    private float EndYPos;
    private Vector3 StartPos;
    private Vector3 downVector = new Vector3( 0.001f, 0, 0 );

    private void Awake ()
        {
        StartPos = transform.localPosition;
        EndYPos = StartPos.y - 10;
        }

    private void Update ()
        {
        if ( transform.localPosition.y < EndYPos )
            {
            transform.localPosition = new Vector3(StartPos.x, StartPos.y, StartPos.z);
            }
        transform.Translate(downVector);
        }
    }
