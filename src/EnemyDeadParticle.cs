/*
 * Pooled death effect that plays a particle burst at a position and pops up a kill-count number.
 * The number's tweens and the stop are all timed from the particle system's main duration, after
 * which the whole object is hidden.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EnemyDeadParticle : MonoBehaviour
{
    public ParticleSystem mParticle;

    public Text numberText;
    public void PlayAt(Vector3 position,int enemeyKilledNumber)
    {
        
        transform.position = position;
        // Play is skipped while the system is still running, so quick reuse does not restart the
        // burst.
        if(mParticle.isStopped)
        {
            mParticle.Play();
        }
        StartCoroutine(StopParticleRoutine());

        //scale up text -> delay->scale 0
        numberText.gameObject.SetActive(true);
        numberText.transform.localScale = Vector3.zero;
        // Killing earlier tweens keeps a pop from a previous use from finishing on top of the new
        // number.
        numberText.transform.DOKill();
        numberText.text = enemeyKilledNumber.ToString();

        // With a duration of 1.2 s the number grows to scale 2 in 0.2 s, waits 0.3 s, then shrinks
        // to 0 in 0.15 s, well before the 1.2 s stop.
        float duration = mParticle.main.duration;
        numberText.transform.DOScale(2, duration / 6f).SetEase(Ease.InOutBack).OnComplete(() => {
            numberText.transform.DOScale(0, duration / 8f).SetDelay(duration/4f);
        });
        

    }

    IEnumerator StopParticleRoutine()
    {
        yield return new WaitForSeconds(mParticle.main.duration);
        mParticle.Stop();
        numberText.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
