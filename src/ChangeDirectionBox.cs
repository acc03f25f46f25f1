/*
 * Box that sends a hitting Bullet off at a random angle and, once hit, dies on the next MoveDown
 * instead of moving.
 */
using UnityEngine;

public class ChangeDirectionBox : Box
{
    bool isUsed;

    public float MinAngle;
    public float MaxAngle = 180;

    public override void MoveDown()
    {
        if (isUsed)
        {
            Dead();
        }
        else
        {
            base.MoveDown();
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        isUsed = false;
    }

    public override void CollsionBullet(AbstractBullet bullet)
    {
        isUsed = true;



        // Only a Bullet gets a new velocity; other AbstractBullet types just mark the box used.
        if (bullet is Bullet)
        {
            Bullet realBullet = ((Bullet)bullet);
            // Angle in degrees between MinAngle and MaxAngle; speed is kept, so an angle of 90 at
            // speed 8 gives (0, 8).
            float angle = UnityEngine.Random.Range(MinAngle, MaxAngle);
            Vector2 direction = Vector2FromAngle(angle);
            direction = direction.normalized * realBullet.GetComponent<Rigidbody2D>().velocity.magnitude;
            realBullet.SetVelocity(direction);
        }
    }

    public Vector2 Vector2FromAngle(float a)
    {
        a *= Mathf.Deg2Rad;
        return new Vector2(Mathf.Cos(a), Mathf.Sin(a));
    }
}
