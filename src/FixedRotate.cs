/*
 * Holds the object at the rotation its target had on Awake and at its own starting local position,
 * reapplying both every LateUpdate so that parent motion and earlier updates cannot change them.
 */
using UnityEngine;

public class FixedRotate : MonoBehaviour
{
    public Transform target;
    float offsetX, offsetY;

    Quaternion rotate;
    Vector3 location;
    private void Awake()
    {
        rotate = target.transform.rotation;
        location = transform.localPosition;
    }

    private void LateUpdate()
    {
        transform.rotation = rotate;
        transform.localPosition = location;
    }
}
