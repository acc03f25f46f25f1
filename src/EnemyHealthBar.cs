/*
 * Shows an enemy's health as text and as a foreground bar scaled on x by the health fraction.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthBar : MonoBehaviour
{
    [SerializeField] Text healthText;
    public RectTransform foreGroundHealthBar ;

    /// <summary>
    /// Each activation resets the bar to full.
    /// </summary>
    private void OnEnable()
    {
        foreGroundHealthBar.localScale = new Vector3(1f, 1f, 1f);

    }

    public void DisplayEnemyHealthBar(int Health,int HealthMax)
    {
        string healthStr = Health.ToString();
        // Zero or negative health shows an empty label.
        if (Health<1)
        {
            healthStr = string.Empty;
        }

        healthText.text =healthStr;
        // For 30 of 120 the bar scale is 0.25; HealthMax must be non-zero.
        float valueBar = (float)Health / HealthMax;
        foreGroundHealthBar.localScale = new Vector3(valueBar, 1f, 1f);
    }

    public void SetColorBar(Color color)
    {
        foreGroundHealthBar.GetComponent<Image>().color = color;
    }

    public Color getColorBar()
    {
        return foreGroundHealthBar.GetComponent<Image>().color;
    }
}
