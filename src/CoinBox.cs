/*
 * Coin box that adds one to GameInfo.MCoin on any bullet hit and then hides itself.
 */
using DG.Tweening;
using UnityEngine;

public class CoinBox : Box
{
    Vector3 originScale;
    private void Awake()
    {
        originScale = transform.localScale;
    }

    public override void CollsionBullet(AbstractBullet bullet)
    {
        /// add coin 
        GameInfo.MCoin.Value++;
        gameObject.SetActive(false);
       
        // With a subscriber, it is notified, tweens stop, Dead clears the grid cell, and collider,
        // rotation and scale are reset for reuse.
        if (OnBoxCollsionWithBullet != null)
        {
            OnBoxCollsionWithBullet(this);
            transform.DOKill();
            Dead();
            GetComponent<Collider2D>().enabled = true;
            transform.rotation = Quaternion.identity;
            transform.localScale = originScale;
        }


    }
}
