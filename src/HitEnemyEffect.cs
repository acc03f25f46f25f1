using System.Collections;
using UnityEngine;

/// <summary>
/// Pooled hit effect: plays when taken from its pool and goes back after one particle duration.
/// </summary>
public class HitEnemyEffect : MonoBehaviour
{
    public ParticleSystem mParticle;

    private void OnEnable()
    {
        mParticle.Play();
        StartCoroutine(DeActiveRoutine());
    }

    IEnumerator DeActiveRoutine()
    {
        yield return new WaitForSeconds(mParticle.main.duration);
        gameObject.SetActive(false);
    }
}
