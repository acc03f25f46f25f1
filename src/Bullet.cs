/*
 * Physics projectile aimed through chainable setters that watches for endless wall bouncing. Each
 * contact with a Box or SkillOne resets a wall counter; consecutive wall hits past one limit bend
 * the path downward and, past a higher limit, are reported to GameController.
 */
using UnityEngine;

public class Bullet : AbstractBullet
{

    Rigidbody2D rib;

    /// <summary>
    /// More consecutive wall hits than this start bending the bullet downward.
    /// </summary>
    const int COLLISON_DIRECT = 5;

    /// <summary>
    /// More consecutive wall hits than this are reported as a possible endless bounce.
    /// </summary>
    const int MAX_COLLISION_WALL = 8;

    int collisionWallNumber;

    public Transform headPos;

    private void Awake()
    {
        rib = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Pooled bullets start each flight with a fresh wall count.
    /// </summary>
    void OnEnable()
    {
        collisionWallNumber = 0;
    }

    /// <summary>
    /// Also turns the sprite to face the new direction; returns this so SetStartPos can be chained
    /// after it.
    /// </summary>
    public Bullet SetVelocity(Vector2 velocity)
    {
        rib.velocity = velocity;
        Rotate(velocity);
        return this;
    }
    public Bullet SetStartPos(Vector3 startPos)
    {
        transform.position = startPos;
        return this;
    }

    public void Rotate(Vector2 direction)
    {
        var angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }

    public Vector2 CurrentVelocity
    {
        get { return rib.velocity; }
        private set { }
    }


    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.GetComponent<Box>())
        {
            collisionWallNumber = 0;
        }
        else if (col.gameObject.GetComponent<SkillOne>() )
        {
            collisionWallNumber = 0;
        }
        else if (col.gameObject.CompareTag("Wall"))
        {
            collisionWallNumber++;
            if (collisionWallNumber > COLLISON_DIRECT)
            {


                var speed = rib.velocity.magnitude;
                // Adds a downward part worth a third of the speed, then rescales to the old speed:
                // (6, 0) becomes (6, -2), normalized back to about (5.69, -1.90).
                var newVelocity = (rib.velocity + Vector2.down * (speed / 3f));
                rib.velocity = newVelocity.normalized * speed;
            }

            if(collisionWallNumber > MAX_COLLISION_WALL)
            {
                Debug.LogWarning("Infinity Collisoin Warning!!! S0sS");
                GameController.Instance.BulletInfinityWarning();
            }
        }
    }

    /// <summary>
    /// Leaves a hit effect at the bullet's current position before hiding it.
    /// </summary>
    public void DeActive()
    {
        HitEnemyEffectFactory.Instance.GetInstance().transform.position = transform.position;
        gameObject.SetActive(false);
    }

}
