/*
 * Bottom trigger of the play area: an EnemyBox reaching it raises OnBoxCollison, while any other
 * Box is simply hidden.
 */
using System;
using UnityEngine;

public class BottomCheckCollision : MonoBehaviour
{
    public event Action OnBoxCollison;

    private void OnTriggerEnter2D(Collider2D other)
    {
        var box = other.GetComponent<Box>();
        if (box != null)
        {
            // Exact type match, so a subclass of EnemyBox would be hidden instead. Other boxes are
            // deactivated directly, not through Dead.
            if (box.GetType() == typeof(EnemyBox))
            {
                if (OnBoxCollison != null)
                {
                    OnBoxCollison();
                }
            }
            else
            {
                box.gameObject.SetActive(false);
            }
        }
    }
}
