/*
 * Laser box that shows its ray for 0.05 s on each bullet hit and, once hit, dies on the next
 * MoveDown instead of moving. OnEnable clears the used flag and sets the horizontal orientation.
 */
using System.Collections;
using UnityEngine;

public class LaserBox : Box
{
    public bool isHorizontal;
    bool isUsed;

    [SerializeField] GameObject ray;
    [SerializeField] Transform Direction;
    Vector3 rayOriginSize;
    private void Awake()
    {
        rayOriginSize = ray.transform.localScale;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        isUsed = false;
        SetHorizontal(true);
    }

    /// <summary>
    /// Horizontal turns Direction 90 degrees about z; otherwise its rotation is set to zero.
    /// </summary>
    public void SetHorizontal(bool isHorizontal)
    {
        if (isHorizontal)
        {
            Direction.rotation = Quaternion.Euler(0, 0, 90);
        }
        else
        {
            Direction.rotation = Quaternion.Euler(0, 0, 0);
        }
        
    }

    public override void CollsionBullet(AbstractBullet bullet)
    {
        isUsed = true;
        StartCoroutine(RayRoutine());


    }

    /// <summary>
    /// A used laser is removed through Dead, which clears its grid cell, rather than moving down.
    /// </summary>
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

    IEnumerator RayRoutine()
    {
        ray.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        ray.SetActive(false);

    }


}
