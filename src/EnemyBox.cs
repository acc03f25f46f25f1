/*
 * Enemy cell whose hit points are shown in a text label. Bullet hits notify subscribers, subtract
 * the bullet's Damage and kill the box at zero or less; death reports to GameController, frees the
 * grid cell and spawns a numbered death particle. Awake records the graphic's resting pose and
 * OnEnable restores it, because pooled boxes come back with tweens applied and a disabled
 * collider.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EnemyBox : Box
{
    public int HealthMax;

    public int AppearWave;

    int wallCollisonCount;
    Vector3 originScale;
    Collider2D mCollider;
    Vector3 graphicPos;
   
    [SerializeField] Text healthText;
    public int Health = 123;

    /// <summary>
    /// HealthMax starts from the serialized Health; SetHealth later overrides both.
    /// </summary>
    private void Awake()
    {
        mCollider = GetComponent<Collider2D>();
        HealthMax = Health;
        originScale = Graphic.transform.localScale;
        graphicPos = Graphic.transform.localPosition;
    }

    /// <summary>
    /// Undoes what Dead and hit tweens leave behind: a disabled collider, hidden health text and a
    /// scaled or moved graphic.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        Graphic.transform.DOKill();
        Graphic.transform.localScale = originScale;
        Graphic.transform.localPosition = graphicPos;
        Graphic.transform.localRotation = Quaternion.identity;
        Graphic.sortingOrder = 0;
        mCollider.enabled = true;
        healthText.gameObject.SetActive(true);


    }

    /// <summary>
    /// Sets health and its label; textColor is what GetHealthBarColor later returns.
    /// </summary>
    public void SetHealth(int health,int healthMax,Color textColor)
    {
        HealthMax = healthMax;
        Health = health;
        healthText.text = health.ToString();
        healthText.color = textColor ;
    }

    public override void CollsionBullet(AbstractBullet bullet)
    {
        if (OnBoxCollsionWithBullet != null)
        {
            OnBoxCollsionWithBullet(this);
        }

        TakeDamage(bullet.Damage);
        if (IsDead)
        {
            Dead();
        }
        ShowCollsionEffect(bullet);

    }

    /// <summary>
    /// Clamps at zero and hides the label only when damage overshoots: 3 health and 5 damage gives
    /// 0 with the label hidden, while 3 and 3 gives 0 with the label still showing 0.
    /// </summary>
    void TakeDamage(int damage)
    {
        Health -= damage;
        if (Health < 0)
        {
            Health = 0;

            // hide Health object
            healthText.gameObject.SetActive(false);
        }
        healthText.text = Health.ToString();
    }

    public bool IsDead
    {
        get
        {
            return Health <= 0;
        }
        private set { }
    }

    public void SetGraphic(Sprite sprite)
    {
        Graphic.sprite = sprite;
    }

    /// <summary>
    /// The kill count is incremented before being passed, so the particle shows the updated number.
    /// The collider is disabled before hiding so no further hits land.
    /// </summary>
    public override void Dead()
    {
        GameController.Instance.ZombieKilled();
        grid.boxGrid[x, y] = null;
        EnemyDeadParticleFactory.Instance.GetInstance().PlayAt(transform.position, ++GameController.Instance.KilledEnemyNumberTurn);
        GamePlaySound.Instance.PlayOneShot(GamePlaySound.Instance.zombieDeadClip);
        mCollider.enabled = false;
        gameObject.SetActive(false);
    }

    void ShowCollsionEffect(AbstractBullet abBullet)
    {
        if (abBullet.GetType() != typeof(Bullet)) return;
        var bullet = (Bullet)abBullet;
        if (bullet == null) return;
    }

    /// <summary>
    /// Replaces the base colour flash with a squash: scale is reset first so rapid hits do not
    /// compound, then shrinks to 90% over 0.056 s and returns through two yoyo loops.
    /// </summary>
    public override void BulletHitEffect()
    {

        if (!gameObject.activeInHierarchy) return;
        Graphic.transform.DOKill();
        Graphic.transform.localScale = originScale;
        Graphic.transform.DOScale(originScale * 0.9f, 0.056f).SetLoops(2, LoopType.Yoyo);
    }

    public Color GetHealthBarColor()
    {
        return healthText.color;
    }

}
