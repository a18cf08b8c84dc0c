/*
 * Room that sways the game camera between -1 and 1 degrees of z rotation while it is active.
 * RoomAwake and RotateCamAfterCin both start the loop, in which two coroutines start each other
 * every three seconds. Hiding the room's renderers kills both tweens, stops both coroutines and
 * levels the camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Treehouse : Room
{
    DG.Tweening.Tween rotateRightTween;
    DG.Tweening.Tween rotateLeftTween;
    public override void RoomAwake()
    {
        GameCamera.instance.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -1));
        StartCoroutine("RotateRight");
        
    }
    IEnumerator RotateRight()
    {
        rotateRightTween = GameCamera.instance.transform.DORotate(new Vector3(0, 0, 1), 3.0f, RotateMode.Fast).SetEase(Ease.InOutSine);
        yield return new WaitForSeconds(3.0f);
        StartCoroutine("RotateLeft");
    }
    IEnumerator RotateLeft()
    {
        rotateLeftTween = GameCamera.instance.transform.DORotate(new Vector3(0, 0, -1), 3.0f, RotateMode.Fast).SetEase(Ease.InOutSine);
        yield return new WaitForSeconds(3.0f);
        StartCoroutine("RotateRight");
    }
    public void RotateCamAfterCin()
    {
        GameCamera.instance.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -1));
        // Restarts the sway after a cinematic; the rotation is reset first so the sway begins from
        // -1.
        StartCoroutine("RotateRight");
    }

    public override void SetRenderersEnabled(bool newState)
    {

        base.SetRenderersEnabled(newState);
        if (!newState)
        {
            rotateRightTween.Kill();
            rotateLeftTween.Kill();
            StopCoroutine("RotateRight");
            StopCoroutine("RotateLeft");
            GameCamera.instance.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
    }
}
