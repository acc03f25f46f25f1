/*
 * Exposes this object's world position through a static instance and logs it on every call.
 */
using UnityEngine;

public class GoldPos : MonoBehaviour
{
    public static GoldPos Instance;
    void Awake()
    {
        Instance = this;
    }

    public Vector3 GetPosition()
    {
        Debug.LogWarning(transform.position);
        return transform.position;
    }
    
}
