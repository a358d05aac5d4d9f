/*
 * Loops a slide-in animation on its own object forever. It remembers the start position, jumps the
 * object sideways by Distance, tweens it back home with iTween, and starts again when the tween
 * ends.
 */
using System.Collections;
using UnityEngine;


public class LineAnimScripts : MonoBehaviour
{
    /// <summary>
    /// Captured once in Start. Every cycle jumps away from this point and returns to it, so
    /// repeated cycles do not drift.
    /// </summary>
    private Vector3 FirstPosVal;
    private float ItweenTime = 3f;
    private iTween.EaseType AllEaseType = iTween.EaseType.easeOutSine;
    public bool LeftRightFlag;
    public float Distance = 1000f;

    // Use this for initialization
    void Start()
    {
        FirstPosVal = transform.position;

        // Xpos and Ypos are flags: a non-zero one offsets that axis, wherever the object sits.
        StartCoroutine(MoveXYPosFunc(gameObject,
            1f,
            0f,
            Distance,
            0f,
            0.01f));
    }

    private IEnumerator MoveXYPosFunc(GameObject MoveObj,
        float Xpos,
        float Ypos,
        float DistanceX,
        float DistanceY,
        float TimeVal)
    {
        float currposX = FirstPosVal.x;
        if (Xpos != 0f)
        {
            // With Distance 1000 and a start x of 200, the object jumps to 1200 and tweens back
            // to 200.
            MoveObj.transform.position = new Vector3(FirstPosVal.x + DistanceX,
            FirstPosVal.y,
            FirstPosVal.z);
        }

        float currposY = FirstPosVal.y;
        // When both flags are set, this assignment starts again from FirstPosVal, so only the Y
        // offset is kept.
        if (Ypos != 0f)
        {
            MoveObj.transform.position = new Vector3(FirstPosVal.x,
          FirstPosVal.y + DistanceY,
          FirstPosVal.z);
        }

        MoveObj.transform.localScale = Vector3.one;

        yield return new WaitForSeconds(TimeVal);

        // When this 3 s tween ends, iTween calls RepetAnimFunc by name on this object, which
        // starts the next cycle. Renaming that method stops the loop.
        iTween.MoveTo(MoveObj.gameObject, iTween.Hash(
                            "x", currposX,
                            "y", currposY,
                            "time", ItweenTime,
                            "easetype", AllEaseType,
                            "oncomplete", "RepetAnimFunc",
                            "oncompletetarget", gameObject
                            ));
    }

    private void RepetAnimFunc()
    {
        StartCoroutine(MoveXYPosFunc(gameObject,
            1f,
            0f,
            Distance,
            0f,
            0.01f));
    }
}
