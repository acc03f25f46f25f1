/*
 * Base behaviour for grid cells: a box registers itself in grid.boxGrid, animates one row down or
 * several rows up while keeping that array in step, and reacts to bullets. A bullet contact runs a
 * fixed chain of sound, hit flash and the subclass's CollsionBullet; only the solid-collision path
 * raises OnBoxCollsionWithBullet first. OnEnable drops all subscribers, so they must be attached
 * after each pooled activation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Box : MonoBehaviour
{
    [Header("Ice")]
    public GameObject Ice;
    public BoxType BoxType;

    public System.Action<Box> OnBoxCollsionWithBullet;
    public SpriteRenderer Graphic;

    public int x;
    public int y;

    [HideInInspector]
    public Grid grid;

    /// <summary>
    /// Stores the cell, then centres the box in it: with MAX_X 7 and CellSize 1, x = 0 gives posX =
    /// -3.5 + 0 + 0.5 = -3, and y = 0 sits half a cell above the grid's origin.
    /// </summary>
    public void Init(Grid grid, int x, int y)
    {
        this.grid = grid;
        grid.boxGrid[x, y] = this;
        this.x = x;
        this.y = y;

        float gridDownPosY = grid.transform.position.y;
        float posX = ((-grid.MAX_X * (grid.CellSize / 2)) + (x * grid.CellSize)) + grid.CellSize / 2;
        float posY = gridDownPosY + y * grid.CellSize + grid.CellSize / 2;
        transform.position = new Vector2(posX, posY);
    }

    /// <summary>
    /// Inactive boxes are left alone; otherwise the old cell is cleared before y changes, and
    /// MoveDownRoutine claims the new cell.
    /// </summary>
    public virtual void MoveDown()
    {
        if (!gameObject.activeInHierarchy) return;
        grid.boxGrid[x, y] = null;
        y = y - 1;
        //update y

        StartCoroutine(MoveDownRoutine(1, 3f));
    }

    /// <summary>
    /// Raises the box by step rows at a fast speed, since a negative downStep makes MoveDownRoutine
    /// move upward. Callers can yield on it to wait for arrival.
    /// </summary>
    public IEnumerator MoveUp(int step)
    {
        if (!gameObject.activeInHierarchy) yield break;
        grid.boxGrid[x, y] = null;
        y = y + step;
        yield return StartCoroutine(MoveDownRoutine(-step, 50f));
    }


    IEnumerator MoveDownRoutine(int downStep, float speed)
    {

        // A box at or past the top row is deactivated without claiming a cell; its old cell was
        // already cleared by the caller.
        if (y >= grid.MAX_Y-1) {
            gameObject.SetActive(false);
            yield break;
        }

        //add in des
        grid.boxGrid[x, y] = this;


        /// move gameobject down by anim
        float Range = downStep * grid.CellSize;
        Vector3 newPos = transform.position - (new Vector3(0, Range, 0));

        // Steps toward the target each frame, then snaps exactly onto it so small float errors
        // cannot build up over many moves.
        while (Vector3.Distance(newPos, transform.position) > 0.0001f)
        {
            transform.position = Vector3.MoveTowards(transform.position, newPos, speed * Time.deltaTime);
            yield return null;
        }
        transform.position = newPos;
    }

    /// <summary>
    /// Solid hits notify subscribers before the shared bullet handling; trigger hits below skip
    /// that notification.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        var bullet = col.gameObject.GetComponent<AbstractBullet>();
        if (bullet)
        {
            if (OnBoxCollsionWithBullet != null)
            {
                OnBoxCollsionWithBullet(this);
            }
            CollsionBulletTmp(bullet);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        var bullet = col.gameObject.GetComponent<AbstractBullet>();
        if (bullet)
        {
            CollsionBulletTmp(bullet);
        }
    }

    /// <summary>
    /// Order is sound, then visual flash, then subclass effect, so a subclass that hides itself in
    /// CollsionBullet still has its flash and sound started first.
    /// </summary>
    private void CollsionBulletTmp(AbstractBullet bullet)
    {
        SoundTrigger();
        
        BulletHitEffect();

        CollsionBullet(bullet);


    }

    /// <summary>
    /// Compares exact runtime types, so classes not listed here, such as ChangeDirectionBox, play
    /// no hit sound.
    /// </summary>
    private void SoundTrigger()
    {
        System.Type boxType = GetType();
        if (boxType == typeof(EnemyBox))
        {
            GamePlaySound.Instance.PlayHitSound();
        }
        else if (boxType == typeof(CoinBox))
        {
            GamePlaySound.Instance.PlayOneShot(GamePlaySound.Instance.coinHitClip);

        }
        else if (boxType == typeof(BulletBox))
        {
            GamePlaySound.Instance.PlayOneShot(GamePlaySound.Instance.ammonHitClip);

        }
        else if (boxType == typeof(LaserBox))
        {
            GamePlaySound.Instance.PlayLaserSound();
        }

    }

    public abstract void CollsionBullet(AbstractBullet bullet);

    public virtual void BulletHitEffect()
    {
        if (!gameObject.activeInHierarchy) return;
        StartCoroutine(FadeGraphicRoutine());
    }

    /// <summary>
    /// Darkens the sprite to a faint black for 0.05 s, then restores white.
    /// </summary>
    IEnumerator FadeGraphicRoutine()
    {
        Graphic.color = new Color(0, 0, 0, 0.1f);

        yield return new WaitForSeconds(0.05f);
        Graphic.color = Color.white;


    }

    /// <summary>
    /// The null check covers boxes that were never placed through Init.
    /// </summary>
    public virtual void Dead()
    {
        if (grid!=null)
            grid.boxGrid[x, y] = null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets pooled state: ice, rotation, sprite visibility and colour, and all bullet-hit
    /// subscribers.
    /// </summary>
    public virtual void OnEnable()
    {
        ClearIce();
        transform.rotation = Quaternion.identity;
        Graphic.gameObject.SetActive(true);
        Graphic.color = Color.white;
        OnBoxCollsionWithBullet = null;
    }

    public void MakeIce()
    {
        if (Ice != null)
        {
            Ice.SetActive(true);
        }
    }

    public void ClearIce()
    {
        if (Ice != null)
            Ice.SetActive(false);
    }
}
