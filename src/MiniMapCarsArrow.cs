/*
 * Keeps this marker Distance above the followed car each frame, facing opposite its heading about
 * the vertical axis.
 */
using UnityEngine;

public class MiniMapCarsArrow : MonoBehaviour
{
    public Transform Cars;
    public float Distance;

    void Update()
    {
        transform.position = new Vector3(Cars.position.x,
            Cars.position.y + Distance,
            Cars.position.z);

        transform.eulerAngles = new Vector3(0f, Cars.eulerAngles.y + 180, 0f);
    }
}
