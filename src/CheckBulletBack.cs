using System;
using UnityEngine;

/// <summary>
/// Trigger zone that passes every entering Bullet to OnBulletBack. As a plain delegate field, an
/// assignment replaces any earlier handler.
/// </summary>
public class CheckBulletBack : MonoBehaviour
{
    public System.Action<Bullet> OnBulletBack;
    private void OnTriggerEnter2D(Collider2D other)
    {
        var bullet = other.GetComponent<Bullet>();
        if (bullet!=null)
        {
            if(OnBulletBack!=null)
            {
                OnBulletBack(bullet);
            }
        }
    }
}
