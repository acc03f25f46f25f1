using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The hero at the bottom: fires a volley at the pointer on release during the player's turn.
/// Reachable through the static Instance set in Awake.
/// </summary>
public class Player : MonoBehaviour
{
    public static Player Instance;

    public Transform bulletHoderTranfroms;
    public SpriteRenderer graphic;
    public int playerType;

    public int CurrentBulletNumber = 1;
    public bool isSpawning;
    public bool IsUsingSpecialSkill;

    [SerializeField] private int damage = 1;
    [SerializeField] private float bulletSpeed = 10f;
    [SerializeField] private float shootDelay = 0.1f;
    [SerializeField] private float moveDuration = 0.3f;

    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        GameController game = GameController.Instance;
        if (!Input.GetMouseButtonUp(0) || !game.IsPlayerTurn || game.isPause)
            return;

        game.IsPlayerTurn = false;
        game.tutorial.SetActive(false);
        Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        StartCoroutine(ShootRoutine(((Vector2)(target - transform.position)).normalized * bulletSpeed));
    }

    /// <summary>
    /// Bullets picked up during a volley count from the next one on.
    /// </summary>
    IEnumerator ShootRoutine(Vector2 velocity)
    {
        isSpawning = true;
        int bulletNumber = CurrentBulletNumber;
        for (int i = 0; i < bulletNumber; i++)
        {
            Bullet bullet = BulletFactory.Instance.GetInstance();
            // The special gun doubles the damage for the volley it is bought in.
            bullet.Damage = IsUsingSpecialSkill ? damage * 2 : damage;
            bullet.SetStartPos(transform.position).SetVelocity(velocity);
            GamePlaySound.Instance.PlayOneShot(GamePlaySound.Instance.shootClip);
            yield return new WaitForSeconds(shootDelay);
        }

        isSpawning = false;
        GameController.Instance.PlayeShotComplete();
    }

    public void SetPlayerInfo(PlayerConfig config)
    {
        playerType = config.playerType;
        graphic.sprite = config.playerSprite;
    }

    public void AddMoreBullet(int number)
    {
        CurrentBulletNumber += number;
    }

    public void PlayerMoveX(float x)
    {
        transform.DOMoveX(x, moveDuration);
    }

    /// <summary>
    /// Only on the player's turn, before the volley leaves.
    /// </summary>
    public bool UsingSpecialGun()
    {
        if (!GameController.Instance.IsPlayerTurn)
            return false;

        IsUsingSpecialSkill = true;
        GamePlaySound.Instance.PlayOneShot(GamePlaySound.Instance.skillSpecialClip);
        return true;
    }

    public void OnFinalBulletBack()
    {
        IsUsingSpecialSkill = false;
    }

    /// <summary>
    /// No more bullets leave; the recall ends the turn itself.
    /// </summary>
    public void StopAll()
    {
        StopAllCoroutines();
        isSpawning = false;
    }
}
