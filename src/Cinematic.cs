/*
 * Base for one-shot cinematics. Play stores the transform and a completion callback, and
 * CinematicComplete destroys the object before invoking that callback.
 */
using UnityEngine;

public class Cinematic : MonoBehaviour
{
    protected CinematicCallback completionCallback;
    protected Transform theTransform;


    public delegate void CinematicCallback();

    public virtual void Play(CinematicCallback theCallback)
    {
        theTransform = transform;
        completionCallback = theCallback;
    }

    /// <summary>
    /// Subclasses call this when their sequence ends or is skipped.
    /// </summary>
    public virtual void CinematicComplete()
    {
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
        if (completionCallback != null)
        {
            completionCallback();
        }
    }
}
