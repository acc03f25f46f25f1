/*
 * Gives its rigidbody one random push when it starts: sideways within plus or minus RandomX and
 * upward between RandomYMIN and RandomYMAX.
 */
using UnityEngine;

public class CoinEffect : MonoBehaviour
{
    [SerializeField] Rigidbody2D rib;
    [SerializeField] float fadeDuration = 50;
    [SerializeField] float RandomX = 50;
    [SerializeField] float RandomYMIN = 200;
    [SerializeField] float RandomYMAX = 300;
    /// <summary>
    /// Start runs once per object, so a reused object needs Jump called again.
    /// </summary>
    private void Start()
    {
        Jump();
    }

    public void Jump()
    {
        Vector2 force = new Vector2(Random.Range(-RandomX, RandomX), Random.Range(RandomYMIN, RandomYMAX));
        rib.AddForce(force);
    }
}
