/*
 * Pickup box that, when a bullet hits it while a subscriber is attached, leaves the grid and flies
 * to the player's bullet holder. A short pop-up scale tween starts a coroutine that shrinks and
 * moves the box; on arrival the subscriber is called again and the box is reset and hidden.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;

public class BulletBox : Box
{
    /// <summary>
    /// Scale captured in Awake and restored after each flight, so a reused box starts at normal
    /// size.
    /// </summary>
    Vector3 originScale;
    void Awake()
    {
        originScale = transform.localScale;
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void CollsionBullet(AbstractBullet bullet)
    {
        // Without a subscriber the hit has no effect on this box.
        if (OnBoxCollsionWithBullet != null)
        {
            if (grid != null)
                grid.boxGrid[x, y] = null;

            MoveEffect(.2f,20f);
        }

    }

    public void MoveEffect(float zoomDuration, float speed)
    {
        // Stops earlier tweens and disables the collider so further bullets cannot start the
        // flight again.
        transform.DOKill();
        GetComponent<Collider2D>().enabled = false;
        transform.DOScale(1.2f, .05f).OnComplete(
            () =>
            {
                StartCoroutine(MoveToWard(Player.Instance.bulletHoderTranfroms, speed, MoveDone,0.05f));
            });
    }

    void MoveDone()
    {
        OnBoxCollsionWithBullet(this);
        gameObject.SetActive(false);
        GetComponent<Collider2D>().enabled = true;
        transform.rotation = Quaternion.identity;
        transform.localScale = originScale;
    }

    /// <summary>
    /// Shrinks to 0.2 after the delay, then moves each frame until within 0.1 units of the target,
    /// whose position is read every frame so it may move meanwhile.
    /// </summary>
    IEnumerator MoveToWard(Transform target, float speed, Action DoneAction,float delay)
    {
        transform.DOScale(0.2f, 0.1f).SetDelay(delay);
        yield return new WaitForSeconds(delay);
        
        while (Vector2.Distance(transform.position, target.position) > 0.1f)
        {
            transform.position = Vector2.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
            yield return null;
        }
        DoneAction();
    }

}
