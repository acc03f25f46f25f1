/*
 * Runs one round of a turn-based shooter. Start wires the grid, the bottom sensors and the buttons
 * to handlers, and sets up the player. After a short delay StartGame slides the player in and
 * spawns wave 0. A turn ends when no bullet is still active, whether bullets came back to the
 * bottom, the shot finished or the recall button pulled them back. OnFinalBulletBack then spawns
 * the next wave, using Score as the wave index, and resets the per-turn counters. A box reaching
 * the bottom calls GameOver, which offers one continue before the totals. isPause decides whether
 * pausing the app saves the run.
 */
using DevOne.ADS;
using DevOne.Patterns;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public WaveConfig waveConfig;
    public GameObject tutorial;

    /// <summary>
    /// Set by Continue; while true, GameOver goes straight to the totals dialog and a full-screen
    /// ad instead of offering another continue.
    /// </summary>
    public bool firstContinue;
    /// <summary>
    /// Assigned in Awake, so the most recently awakened controller is the one every other caller
    /// reaches.
    /// </summary>
    public static GameController Instance;
    /// <summary>
    /// Reset to zero at the end of each turn by OnFinalBulletBack.
    /// </summary>
    public int KilledEnemyNumberTurn;

    public Button skillOneButton;
    public Button skillTwoButton;
    public PlayerSayText playerSayText;

    public Text skillOneCoinText;
    public Text skillTwoCoinText;

    public SkillOne skillOne;

    [SerializeField] private Image callBulletImage;
    private bool isInfinityWarning;

    public TotalDialog totalDialog;
    public ContinueDialog continueDialog;
    public bool IsPlayerTurn;

    /// <summary>
    /// Proxies the grid's wave counter, so saving and the grid share one value.
    /// </summary>
    public int CurrentWave
    {
        get { return grid.currentWave; }
        set { grid.currentWave = value; }
    }

    public int Score
    {
        get { return score; }
        // Runs on every assignment, including the increment after each wave moves. Example: with a
        // stored high score of 10, going from 10 to 11 posts 11 to the leaderboard and stores 11.
        // The change event fires even when the value is unchanged.
        set
        {
            score = value;
            if (score > GameInfo.MHighScore.Value)
            {
                Singleton<PlayfabController>.Instance.PostHighScore(score);
                GameInfo.MHighScore.Value = score;
            }

            Debug.LogWarning("Sorce Change-----");
            OnScoreChange?.Invoke(score);
        }
    }

    public Action<int> OnScoreChange;

    /// <summary>
    /// Each successful use raises the price by the matching step, so skill one costs 10, then 15,
    /// then 20.
    /// </summary>
    [Header("Coin Skill")] public int skillOneCoin = 10;
    public int skillTwoCoin = 5;
    public int upSkillOneCoin = 5;
    public int upSkillTwoCoin = 3;

    public BottomCheckCollision bottomChecker;
    public CheckBulletBack bottomCheckBulletBack;
    public Grid grid;
    public Player player;
    public Button speedButton;
    public Button callBackButton;

    /// <summary>
    /// The speed button cycles the multiplier 1, 2, 3, then back to 1.
    /// </summary>
    const int MaxXSpeed = 3;
    public int xSpeed = 1;

    /// <summary>
    /// Bullets returned to the bottom this turn; only the first one moves the player. Reset when
    /// the turn ends.
    /// </summary>
    private int bulletBackNumber;
    private int score;
    public int earnedGold;

    /// <summary>
    /// True while the recall routine runs; it blocks repeated recall clicks and makes bottom
    /// returns be ignored.
    /// </summary>
    private bool bulletCalling;
    /// <summary>
    /// Starts true and is cleared once the player has slid in or after a continue. GameOver sets it
    /// again. While true, pausing the app does not save.
    /// </summary>
    public bool isPause = true;
    /// <summary>
    /// Kills this turn, counted for the praise banners; cleared when the turn ends.
    /// </summary>
    private int zombieKilled;

    private void Awake()
    {
        Instance = this;
    }
    public GameObject RemoveAdsGo;

    IEnumerator Start()
    {
        // Time.timeScale is global and survives scene loads, so it is reset before anything runs.
        Time.timeScale = 1;

        grid.OnMoveBoxEnd += Grid_OnMoveBoxEnd;
        grid.OnCollsionBoxWithBullet += Grid_OnCollsionBoxWithBullet;
        bottomCheckBulletBack.OnBulletBack += OnBulletBackBottom;
        // A box touching the bottom sensor ends the round.
        bottomChecker.OnBoxCollison += GameOver;

        speedButton.onClick.AddListener(OnSpeedButtonClicked);
        callBackButton.onClick.AddListener(CallBulletBack);
        skillOneButton.onClick.AddListener(OnSkillOneButtonClicked);
        skillTwoButton.onClick.AddListener(OnSkillTwoButtonClicked);

        PlayerConfig playerConfig = GetCurrentPlayerInfo();
        player.SetPlayerInfo(playerConfig);

        // Scaled wait, which is real time here because timeScale was just set to 1.
        yield return new WaitForSeconds(0.2f);
        StartGame();
    }

    private void OnSkillOneButtonClicked()
    {
        GamePlaySound.Instance.PlayOneShot(GamePlaySound.Instance.clickHitClip);

        // A skill already in progress is refused without charging coins.
        if (skillOne.IsUsing)
        {
            Say("Using!");
            return;
        }

        if (GameInfo.MCoin.Value >= skillOneCoin)
        {
            // Coins are charged and the price raised only when MoveAuto reports that the skill
            // actually started.
            if (skillOne.MoveAuto())
            {
                GameInfo.MCoin.Value -= skillOneCoin;
                GameInfo.MUsedSKillOne.Value++;
                skillOneCoin += upSkillOneCoin;
            }
        }
        else
        {
            Say("Not enough money!");
        }
    }

    private void OnSkillTwoButtonClicked()
    {
        GamePlaySound.Instance.PlayOneShot(GamePlaySound.Instance.clickHitClip);
        // Same flow as skill one, but it is gated by the player's special-gun state and
        // UsingSpecialGun's result.
        if (player.IsUsingSpecialSkill)
        {
            Say("Used!");
            return;
        }

        if (GameInfo.MCoin.Value >= skillTwoCoin)
        {
            if (player.UsingSpecialGun())
            {
                GameInfo.MCoin.Value -= skillTwoCoin;
                GameInfo.MUsedSkillTwo.Value++;

                skillTwoCoin += upSkillTwoCoin;
            }
        }
        else
        {
            Say("Not enough money!");
        }
    }

    private void StartGame()
    {
        xSpeed = 1;
        // The multiplier drives timeScale directly, so x2 also halves every scaled wait and tween.
        Time.timeScale = xSpeed;
        speedButton.GetComponentInChildren<Text>().text = "x" + xSpeed;
        skillOneCoinText.text = skillOneCoin.ToString();
        skillTwoCoinText.text = skillTwoCoin.ToString();

        StartCoroutine(NewGameRoutine());
        GameInfo.MPlayedNumber.Value++;
    }

    IEnumerator NewGameRoutine()
    {
        // Waits one frame before starting the slide-in tween.
        yield return null;
        // The player slides to x = 0 over 0.5 s. Only when the slide completes are the tutorial
        // shown, wave 0 spawned and play unpaused.
        player.transform.DOMoveX(0, 0.5f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            tutorial.SetActive(true);
            grid.SpawnWave(0);
            OnPlayerAppearDone();
        });
    }

    void OnSpeedButtonClicked()
    {
        GamePlaySound.Instance.PlayOneShot(GamePlaySound.Instance.clickHitClip);
        // Example: at 3, the increment gives 4, which exceeds MaxXSpeed and wraps to 1.
        xSpeed++;
        if (xSpeed > MaxXSpeed)
        {
            xSpeed = 1;
        }

        speedButton.GetComponentInChildren<Text>().text = "x" + xSpeed;
        Time.timeScale = xSpeed;
    }

    private void Grid_OnCollsionBoxWithBullet(Box box)
    {
        // Matching is by exact runtime type, so a derived type matches no case. Enemy boxes are
        // accepted with no effect, and any unlisted type throws.
        switch (box.GetType())
        {
            case Type type when type == typeof(CoinBox):
                GameInfo.MCoin.Value++;
                earnedGold++;
                break;
            case Type type when type == typeof(EnemyBox):
                break;
            case Type type when type == typeof(BulletBox):
                player.AddMoreBullet(1);
                break;
            default:
                throw new Exception("Not exist box type for this collision");
        }
    }

    /// <summary>
    /// Banners appear only at exactly 4, 8 and 12 kills. At 4, good and cool are each chosen with
    /// roughly even odds. Because the counter is cleared each turn, each banner shows at most once
    /// per turn.
    /// </summary>
    public void ZombieKilled()
    {
        zombieKilled++;
        if (zombieKilled == 4)
        {
            if (UnityEngine.Random.value > 0.5f)
            {
                GreatText.Instance.Play(GreatText.Instance.good);
            }
            else
            {
                GreatText.Instance.Play(GreatText.Instance.cool);
            }
        }

        if (zombieKilled == 8)
        {
            GreatText.Instance.Play(GreatText.Instance.awesome);
        }

        if (zombieKilled == 12)
        {
            GreatText.Instance.Play(GreatText.Instance.divine);
        }
    }


    private void GameOver()
    {
        // Ending the round drops the flag that marks a saved run to resume.
        GameInfo.MContinueSaveGame.Value = false;
        isPause = true;
        if (firstContinue)
        {
            totalDialog.Show(Score, earnedGold);
            AdsManager.Instance.ShowFull();
        }
        else
        {
            continueDialog.Show();
        }
    }

    private void Grid_OnMoveBoxEnd()
    {
        // Called once the grid finishes moving, including frozen turns where nothing spawned.
        // Those frozen turns return control to the player but score nothing.
        IsPlayerTurn = true;
        if (!grid.IsIceing)
        {
            Score++;
        }

        Debug.Log("Score: " + Score);
    }

    void OnBulletBackBottom(Bullet bullet)
    {
        if (bulletCalling)
        {
            return;
        }

        // The x position of the first bullet back sets where the player stands next turn.
        if (bulletBackNumber == 0)
        {
            Debug.Log(bullet.transform.position + "bullet  pos");
            player.PlayerMoveX(bullet.transform.position.x);
        }

        bulletBackNumber++;
        bullet.DeActive();
        // The turn ends only once no bullet is active and the player is no longer spawning
        // bullets.
        if (BulletFactory.Instance.GetAllActive().Count == 0 && !player.isSpawning)
        {
            OnFinalBulletBack();
        }
    }

    /// <summary>
    /// Ends the turn immediately if the shot finished with no bullet left in flight.
    /// </summary>
    public void PlayeShotComplete()
    {
        if (BulletFactory.Instance.GetAllActive().Count == 0)
        {
            OnFinalBulletBack();
        }
    }

    void OnFinalBulletBack()
    {
        Debug.LogWarning("OnFinalBulletBack");
        skillOneCoinText.text = skillOneCoin.ToString();
        skillTwoCoinText.text = skillTwoCoin.ToString();

        // The score doubles as the wave index. Example: Score 7 leads to SpawnWave(7), which gives
        // enemies 8 health.
        grid.SpawnWave(Score);
        bulletBackNumber = 0;
        player.OnFinalBulletBack();
        KilledEnemyNumberTurn = 0;
        zombieKilled = 0;
    }


    #region Game save

    PlayerConfig GetCurrentPlayerInfo()
    {
        return PlayersManager.Instance.GetCurrentPlayer();
    }

    public void OnPlayerAppearDone()
    {
        isPause = false;
    }

    #endregion

    #region Call bullet

    public void CallBulletBack()
    {
        GamePlaySound.Instance.PlayOneShot(GamePlaySound.Instance.clickHitClip);
        // Ignores clicks while a recall is already running.
        if (bulletCalling)
            return;
        StartCoroutine(CallBulletRoutine(.2f));
    }


    private IEnumerator CallBulletRoutine(float duration)
    {
        List<GameObject> actives = BulletFactory.Instance.GetAllActive();
        // With nothing in flight the routine exits before bulletCalling is set, so no turn end is
        // triggered.
        if (actives.Count == 0)
            yield break;
        bulletCalling = true;
        player.StopAll();
        skillOne.CallBack();
        IsPlayerTurn = false;

        foreach (GameObject active in actives)
        {
            var bullet = active.GetComponent<Bullet>();
            // Each bullet flies back on the BulletCallBack layer and is switched back to Bullet
            // just before it is deactivated.
            bullet.gameObject.layer = LayerMask.NameToLayer("BulletCallBack");
            var dir = (Vector2)(player.transform.position - bullet.transform.position);
            bullet.Rotate(dir);
            // The target is the player's position at the moment the tween starts.
            bullet.transform.DOMove(player.transform.position, duration).OnComplete(() =>
            {
                bullet.gameObject.layer = LayerMask.NameToLayer("Bullet");
                bullet.DeActive();
            });
        }

        // Waits past the 0.2 s tweens so every bullet has been deactivated before the flag clears
        // and the turn ends.
        yield return new WaitForSeconds(duration + .05f);
        bulletCalling = false;
        OnFinalBulletBack();
    }

    /// <summary>
    /// create effect deu bullet is infinity
    /// </summary>
    public void BulletInfinityWarning()
    {
        // While a pulse is running, further calls are ignored. Six yoyo loops of 0.2 s scale the
        // image to 1.1 and back three times, about 1.2 s, before the guard is released.
        if (isInfinityWarning)
            return;
        isInfinityWarning = true;
        callBulletImage.DOKill();
        callBulletImage.transform.DOScale(1.1f, .2f).SetLoops(6, LoopType.Yoyo).SetEase(Ease.OutCubic)
            .OnComplete(() => { isInfinityWarning = false; });
    }

    #endregion

    public void Say(string text)
    {
        playerSayText.Show(text);
    }

    #region Save game && Continue

    /// <summary>
    /// The run is saved when the app is paused during play.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        // Saves only when the app goes to the background during active play.
        if (pause && !isPause)
        {
            SaveGame();
        }
    }

    void SaveGame()
    {
        // Marks a resumable run, which GameOver clears again.
        GameInfo.MContinueSaveGame.Value = true;
        Debug.Log("Save Game");
        GameSave saveGame = new GameSave();
        // The grid snapshot lists every cell, with empty cells typed None.
        saveGame.boxList = grid.GetBoxList();
        Debug.LogWarning("SaveGame: " + saveGame.boxList.Count);
        for (int i = 0; i < saveGame.boxList.Count; i++)
        {
            Debug.Log(saveGame.boxList[i].Type);
        }

        saveGame.CurrentBullet = player.CurrentBulletNumber;
        saveGame.Score = score;
        saveGame.playerType = player.playerType;
        saveGame.PlayerPosition = player.transform.position;
        saveGame.BackgroundIndex = RandomBackground.Instance.backgroundIndex;
        saveGame.CurrentWave = CurrentWave;
        saveGame.isSaved = true;
        saveGame.firstContinue = firstContinue;
        saveGame.IceTurn = grid.iceTurn;
        saveGame.skillOneCoin = skillOneCoin;
        saveGame.skillTwoCoin = skillTwoCoin;

        GameInfo.MSaveGame.Value = saveGame;
    }

    public void Continue()
    {
        // Uses up the single continue. The grid pushes every box back up and then spawns the
        // following wave on its own.
        firstContinue = true;
        grid.PushBackEnemy();
        isPause = false;
        IsPlayerTurn = true;
    }

    #endregion


    void ClearBulletBoxEarned()
    {
        // Hides BulletBox-tagged objects whose Collider2D is disabled.
        GameObject[] bulletBox = GameObject.FindGameObjectsWithTag("BulletBox");
        foreach (var box in bulletBox)
        {
            if (!(box.GetComponent<Collider2D>().enabled))
            {
                box.gameObject.SetActive(false);
            }
        }
    }
}
