/*
 * Provides two static helpers: one draws a circle of debug lines in the XY plane, the other checks
 * whether an Animator declares a named parameter.
 */
using UnityEngine;

public class Utils : MonoBehaviour {

	public static void DrawDebugCircle(Vector3 center,float radius,Color theColor,float drawDuration = 0){
		// Draws 360 one-degree segments. A duration of zero or less falls back to DrawLine's
		// default duration.
		for (int i = 0; i < 360; i++){
			Vector3 pos1 = center + new Vector3(Mathf.Cos(i*Mathf.Deg2Rad), Mathf.Sin(i*Mathf.Deg2Rad), 0.0f) * radius;
			Vector3 pos2 = center + new Vector3(Mathf.Cos((i+1)*Mathf.Deg2Rad), Mathf.Sin((i+1)*Mathf.Deg2Rad), 0.0f) * radius;
			
			if(drawDuration > 0){
			    Debug.DrawLine(pos1, pos2, theColor, drawDuration);
			} else {
				Debug.DrawLine(pos1, pos2, theColor);
			}
		}
	}
     public static bool ContainsParam ( Animator _Anim, string _ParamName )
    {
        foreach ( AnimatorControllerParameter param in _Anim.parameters )
        {
            if ( param.name == _ParamName ) return true;
        }
        return false;
    }
}
