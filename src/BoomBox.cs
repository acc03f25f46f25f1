using UnityEngine;

/// <summary>
/// Blasts the whole grid back one row when first hit; like the laser, it is removed at the next
/// downward step instead of moving.
/// </summary>
public class BoomBox : Box
{
    bool isUsed;

    public override void OnEnable()
    {
        base.OnEnable();
        isUsed = false;
    }

    public override void CollsionBullet(AbstractBullet bullet)
    {
        if (isUsed)
            return;

        isUsed = true;
        GamePlaySound.Instance.PlayOneShot(GamePlaySound.Instance.explodeClip);
        grid.PushBack(1);
    }

    public override void MoveDown()
    {
        if (isUsed)
        {
            Dead();
        }
        else
        {
            base.MoveDown();
        }
    }
}
