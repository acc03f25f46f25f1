using DG.Tweening;
using UnityEngine;

/// <summary>
/// Skill one: a shield along the bottom that bullets bounce off. It sweeps side to side by itself
/// for a set number of sweeps, then hides.
/// </summary>
public class SkillOne : MonoBehaviour
{
    public bool IsUsing;

    public float moveRange = 2.5f;
    public float moveDuration = 1f;
    public int moveCount = 6;

    /// <summary>
    /// Refused while in use, or while no bullet is flying.
    /// </summary>
    public bool MoveAuto()
    {
        if (IsUsing || BulletFactory.Instance.GetAllActive().Count == 0)
            return false;

        IsUsing = true;
        gameObject.SetActive(true);
        GamePlaySound.Instance.PlayOneShot(GamePlaySound.Instance.shieldClip);
        transform.position = new Vector3(-moveRange, transform.position.y);
        transform.DOMoveX(moveRange, moveDuration).SetLoops(moveCount, LoopType.Yoyo).OnComplete(CallBack);
        return true;
    }

    public void CallBack()
    {
        transform.DOKill();
        gameObject.SetActive(false);
        IsUsing = false;
    }
}
