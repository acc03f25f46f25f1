using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message over the player; a new message restarts the time it stays shown.
/// </summary>
public class PlayerSayText : MonoBehaviour
{
    public Text sayText;
    public float showDuration = 1.5f;

    public void Show(string text)
    {
        sayText.text = text;
        sayText.gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(HideRoutine());
    }

    IEnumerator HideRoutine()
    {
        yield return new WaitForSeconds(showDuration);
        sayText.gameObject.SetActive(false);
    }
}
