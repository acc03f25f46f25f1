/*
 * Clickable box that raises OnSpeedButtonClicked when Unity reports a mouse press on its collider,
 * and shows the current speed as text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SpeedButtonBox : MonoBehaviour
{
    [SerializeField] Text speedNumberText;

    public event Action OnSpeedButtonClicked;
    public void OnMouseDown()
    {
        Debug.Log("Onmouse down button box!!");
        if (OnSpeedButtonClicked != null)
        {
            OnSpeedButtonClicked();
        }
    }

    /// <summary>
    /// A speed of 2 is displayed as x2.
    /// </summary>
    public void DisplaySpeed(int speed)
    {
        Debug.Log("Display Speed: " + speed);
        speedNumberText.text = "x" + speed;
    }

}
