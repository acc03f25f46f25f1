using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end of a run: its score and the gold earned in it.
/// </summary>
public class TotalDialog : MonoBehaviour
{
    public Text scoreText;
    public Text goldText;

    public void Show(int score, int gold)
    {
        gameObject.SetActive(true);
        scoreText.text = score.ToString();
        goldText.text = gold.ToString();
    }
}
