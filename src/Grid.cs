/*
 * Holds the board as a MAX_X by MAX_Y array of boxes, with row 0 at the grid's y and higher rows
 * above it. SpawnWave builds one randomized row at the top, shifts boxes down and raises
 * OnMoveBoxEnd. An active ice count instead skips spawning for some turns. Push-back routines move
 * boxes up for the blast and continue features. GetBoxList flattens the board into save records,
 * and MakeIce and ClearIce freeze and release every box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Grid : MonoBehaviour
{
    public static Grid Instance;

    /// <summary>
    /// Fired at the start of every SpawnWave call, including frozen turns.
    /// </summary>
    public event Action OnSpawnBox;
    public event Action OnMoveBoxEnd;
    /// <summary>
    /// Forwarded to each spawned box at creation time.
    /// </summary>
    public event Action<Box> OnCollsionBoxWithBullet;
    public Box[,] boxGrid;

    [SerializeField] private WaveConfig waveConfig;

    /// <summary>
    /// Defaults give 6 columns by 10 rows. Awake sizes boxGrid from these values, so changing them
    /// afterwards does not resize the array.
    /// </summary>
    public int MAX_Y = 10;
    public int MAX_X = 6;
    public float CellSize = 1f;
    public int currentWave;

    [Header("Blast Skill")] public ParticleSystem blastParticle;
    [Header("Ice  Skill")] public GameObject IceImage;
    public Text iceTurnText;
    /// <summary>
    /// Remaining frozen turns. It drops by one on every SpawnWave, so it goes negative in normal
    /// play, and IsIceing only tests for values above zero.
    /// </summary>
    public int iceTurn;
    public ParticleSystem iceParticle;
    

    private List<SaveBox> boxList = new List<SaveBox>();

    public bool IsIceing
    {
        get { return iceTurn > 0; }
    }

    [SerializeField] private Sprite[] x1Sprite;
    [SerializeField] private Sprite[] x2Sprite;
    [SerializeField] private Sprite[] x3Sprite;

    void Awake()
    {
        Instance = this;
        boxGrid = new Box[MAX_X, MAX_Y];
        IceImage.SetActive(false);
    }

    public void SpawnWave(int wave)
    {
        OnSpawnBox?.Invoke();
        // Example: after MakeIce(2), the next spawn leaves 1, so the wave is skipped and the
        // move-end event fires at once. The spawn after that reaches 0, clears the ice and spawns
        // normally. MakeIce(n) therefore skips n - 1 waves.
        iceTurn--;
        if (iceTurn >= 0)
        {
            iceTurnText.text = iceTurn.ToString();
            if (iceTurn > 0)
            {
                OnMoveBoxEnd?.Invoke();
                return;
            }
            else
            {
                ClearIce();
            }
        }

        currentWave = wave;
        int spawnYpos = MAX_Y - 1;
        // One-based wave number used for the special-box periods and the health tiers.
        int currentWaveView = wave + 1;

        #region Every timeofwave need choose a spescial box

        BoxType[] boxes = new BoxType[MAX_X];

        for (int i = 0; i < MAX_X; i++)
        {
            boxes[i] = BoxType.Enemy;
        }

        // MAX_X - 1 random picks blank slots. Picks can repeat, so with 6 columns between 1 and 5
        // enemies remain.
        for (int i = 0, j = MAX_X - 1; i < j; i++)
        {
            int unReachIndex = UnityEngine.Random.Range(0, MAX_X);
            boxes[unReachIndex] = BoxType.None;
        }

        // append Coinbox
        if ((currentWaveView) % 5 == 0)
        {
            int index = UnityEngine.Random.Range(0, MAX_X);
            boxes[index] = BoxType.Coin;
        }

        // append ChangeDirectionbox
        if ((currentWaveView) % 7 == 0)
        {
            int index = UnityEngine.Random.Range(0, MAX_X);
            boxes[index] = BoxType.ChangeDirection;
        }

        // append laserbox
        if ((currentWaveView) % 9 == 0)
        {
            int index = UnityEngine.Random.Range(0, MAX_X);
            boxes[index] = BoxType.Laser;
        }

        // append boombox
        if ((currentWaveView) % 11 == 0)
        {
            int index = UnityEngine.Random.Range(0, MAX_X);
            boxes[index] = BoxType.Boom;
        }

        //append bulletbox
        if ((currentWaveView) % 2 == 0 || (currentWaveView) % 7 == 0)
        {
            int index = UnityEngine.Random.Range(0, MAX_X);
            boxes[index] = BoxType.Bullet;
        }

        #endregion

        // Guarantees that the second wave, index 1, has at least one enemy.
        if (currentWave == 1)
        {
            bool exist = false;
            foreach (var box in boxes)
            {
                if (box == BoxType.Enemy)
                {
                    exist = true;
                    break;
                }
            }

            if (!exist)
            {
                int index = UnityEngine.Random.Range(0, MAX_X);
                boxes[index] = BoxType.Enemy;
            }
        }

        for (int i = 0; i < MAX_X; i++)
        {
            Box createdBox = null;
            switch (boxes[i])
            {
                case BoxType.Enemy:
                    createdBox = EnemeyBoxFactory.Instance.Create(this, i, spawnYpos);
                    EnemyBox enemy = (EnemyBox)createdBox;
                    // Base health is the wave number. On waves like 14 or 21 (index divisible by 7
                    // and above 10) there is a 40% chance of a boost: within that, 30% triple and
                    // 70% double, giving about 12% ×3 and 28% ×2 overall. The clamp keeps health
                    // at most 3 × (wave + 1).
                    int health = wave + 1;

                    if (wave % 7 == 0 && wave > 10)
                    {
                        if (UnityEngine.Random.value > 0.6f)
                        {
                            if (UnityEngine.Random.value > 0.7f)
                            {
                                health *= 3;
                            }
                            else
                            {
                                health *= 2;
                            }
                        }
                    }

                    if (health > 3 * (wave + 1))
                    {
                        health = 3 * (wave + 1);
                    }

                    Color barColor = Color.green;
                    Sprite enemyGraphic = x1Sprite.PickARandom();

                    // Integer division recovers the multiplier. Example: wave index 14 gives 15,
                    // 30 or 45 health, so rate 1, 2 or 3, which selects green, yellow or red and
                    // the matching sprite set.
                    int rate = health / (currentWaveView);
                    Debug.Log("Rate: " + rate);
                    if (rate == 2)
                    {
                        barColor = Color.yellow;
                        enemyGraphic = x2Sprite.PickARandom();
                    }
                    else if (rate == 3)
                    {
                        barColor = Color.red;
                        enemyGraphic = x3Sprite.PickARandom();
                    }

                    enemy.SetHealth(health, health, barColor);
                    enemy.SetGraphic(enemyGraphic);
                    enemy.AppearWave = wave;
                    break;
                case BoxType.Coin:
                    createdBox = CoinBoxFactory.Instance.Create(this, i, spawnYpos);
                    break;
                case BoxType.Bullet:
                    createdBox = BulletBoxFactory.Instance.Create(this, i, spawnYpos);
                    break;
                case BoxType.ChangeDirection:
                    createdBox = ChangeDirectionBoxFactory.Instance.Create(this, i, spawnYpos);
                    break;
                case BoxType.Laser:
                    createdBox = LaserBoxFactory.Instance.Create(this, i, spawnYpos);
                    break;
                case BoxType.Boom:
                    createdBox = BoomBoxFactory.Instance.Create(this, i, spawnYpos);
                    break;
                case BoxType.None:
                    break;
            }

            // Adding the event's delegate copies its current invocation list, so only handlers
            // already on this grid reach the box. Handlers added later never reach boxes spawned
            // earlier.
            if (createdBox != null && OnCollsionBoxWithBullet != null)
            {
                createdBox.OnBoxCollsionWithBullet += OnCollsionBoxWithBullet;
            }
        }

        StartCoroutine(MoveDown());
    }

    public IEnumerator MoveDown()
    {
        Debug.Log("Start Move Down");
        // Boxes in rows 1 and up are told to move down after 0.12 s. Row 0 is never shifted. The
        // move-end event follows 0.1 s later.
        yield return new WaitForSeconds(0.12f);

        for (int y = 1; y < MAX_Y; y++)
        {
            for (int x = 0; x < MAX_X; x++)
            {
                if (boxGrid[x, y] != null)
                { 
                    boxGrid[x, y].MoveDown();
                }
            }
        }

        yield return new WaitForSeconds(0.1f);
        OnMoveBoxEnd?.Invoke();
    }


    void DrawGrid(int cols, int rows, float cellSize)
    {
        // Columns are centred on world x = 0, not on the grid's x, and start at the grid's y.
        Vector3 startPos = new Vector3(-cols * CellSize / 2, transform.position.y, 0);
        for (int i = 0; i <= cols; ++i)
        {
            Gizmos.DrawLine(startPos + new Vector3(i * cellSize, 0, 0),
                startPos + new Vector3(i * cellSize, rows * cellSize, 0));
        }

        for (int i = 0; i <= rows; ++i)
        {
            Gizmos.DrawLine(startPos + new Vector3(0, i * cellSize, 0),
                startPos + new Vector3(cols * cellSize, i * cellSize, 0));
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        DrawGrid(MAX_X, MAX_Y, CellSize);
    }

    public void PushBackEnemy()
    {
        // Used by Continue. The routine moves boxes one at a time and then spawns the next wave.
        StartCoroutine(PushEnemyRoutine());
    }

    public void PushBack(int row)
    {
        StartCoroutine(PushBackRoutine(row));
    }

    IEnumerator PushBackRoutine(int rows)
    {
        blastParticle.Play();
        // Box movement starts 20% into the blast particle's duration.
        yield return new WaitForSeconds(blastParticle.main.duration * 0.2f);
        for (int y = MAX_Y - 1; y >= 0; y--)
        {
            Debug.Log("@");
            for (int x = 0; x < MAX_X; x++)
            {
                if (boxGrid[x, y] != null)
                {
                    Debug.LogWarning("END PUSH : " + Time.time);
                    // Moves start top row first and run concurrently. The routine does not wait
                    // for them to finish.
                    StartCoroutine(boxGrid[x, y].MoveUp(rows));
                }
            }
        }

        yield return null;
        Debug.LogWarning("&&&END PUSH : " + Time.time);
    }

    IEnumerator PushEnemyRoutine()
    {
        for (int y = MAX_Y - 1; y >= 0; y--)
        {
            Debug.Log("@");
            for (int x = 0; x < MAX_X; x++)
            {
                // Waits 0.02 s per cell, empty or not, and each box's MoveUp by MAX_Y rows
                // finishes before the next cell.
                yield return new WaitForSeconds(0.02f);
                if (boxGrid[x, y] != null)
                {
                    yield return StartCoroutine(boxGrid[x, y].MoveUp(MAX_Y));
                }
            }
        }

        yield return new WaitForSeconds(0.1f);
        // Pre-increments the wave counter so the push back leads into a new wave.
        SpawnWave(++currentWave);
    }

    public int GetBelowestBoxY()
    {
        // Returns the lowest occupied row from row 1 upward. Row 0 is never reported, and MAX_Y
        // means the board is empty.
        for (int y = 1; y < MAX_Y; y++)
        {
            for (int x = 0; x < MAX_X; x++)
            {
                if (boxGrid[x, y] != null)
                {
                    return y;
                }
            }
        }

        return MAX_Y;
    }

    public float GetRowY(int row)
    {
        // Example: grid y = -4 with CellSize 1 puts row 3 at y = -1.
        return transform.position.y + row * CellSize;
    }

    #region  SaveGame

    /// <summary>
    /// Return current Box and Type
    /// </summary>
    public List<SaveBox> GetBoxList()
    {
        // The same list object is cleared and refilled on each call, so a list returned earlier
        // changes too. It always holds MAX_X × MAX_Y entries in column order, so cell (x, y) is at
        // index x × MAX_Y + y.
        boxList.Clear();
        for (int i = 0; i < MAX_X; i++)
        {
            for (int j = 0; j < MAX_Y; j++)
            {
                SaveBox saveBox = new SaveBox();
        
                if (boxGrid[i, j] != null)
                {
                    Debug.LogWarning("SaveBox: " + boxGrid[i, j].BoxType);
                    BoxType boxType = boxGrid[i, j].BoxType;
                    saveBox.Type = boxType;
                    // Enemies keep health, maximum health, spawn wave and bar colour; lasers keep
                    // their orientation. Other types store only their type.
                    if (boxType == BoxType.Enemy)
                    {
                        EnemyBox enemyBox = boxGrid[i, j] as EnemyBox;
                        saveBox.CurrentHealth = enemyBox.Health;
                        saveBox.HealthMax = enemyBox.HealthMax;
                        saveBox.AppearWave = enemyBox.AppearWave;
                        saveBox.CurrentHealthBarColor = enemyBox.GetHealthBarColor();
                    }
                    else if (boxType == BoxType.Laser)
                    {
                        LaserBox laserBox = boxGrid[i, j] as LaserBox;
                        saveBox.lazeHorizontal = laserBox.isHorizontal;
                    }
                  }
                else
                {
                    saveBox.Type = BoxType.None;
                }

                boxList.Add(saveBox);
            }
        }

        return boxList;
    }

    #endregion

    #region Create ice

    public void MakeIce(int turn)
    {
        iceParticle.Play();
        // Overwrites any remaining frozen turns rather than adding to them.
        iceTurn = turn;
        IceImage.SetActive(true);
        iceTurnText.text = turn.ToString();
        StartCoroutine(IceRoutine());
    }

    IEnumerator IceRoutine()
    {
        iceParticle.Play();
        // Boxes freeze once 70% of the ice particle's duration has passed.
        yield return new WaitForSeconds(iceParticle.main.duration * 0.7f);
        for (int i = 0; i < MAX_X; i++)
        {
            for (int j = 0; j < MAX_Y; j++)
            {
                if (boxGrid[i, j] != null)
                {
                    boxGrid[i, j].MakeIce();
                }
            }
        }
    }

    void ClearIce()
    {
        // Forces the counter to 0 so a cleared board never reads as frozen. The overlay hides
        // after 1 s while the boxes thaw at once.
        iceTurn = 0;
        iceTurnText.text = iceTurn.ToString();
        StartCoroutine(IceInactiveRoutine());
        for (int i = 0; i < MAX_X; i++)
        {
            for (int j = 0; j < MAX_Y; j++)
            {
                if (boxGrid[i, j] != null)
                {
                    boxGrid[i, j].ClearIce();
                }
            }
        }
    }

    IEnumerator IceInactiveRoutine()
    {
        yield return new WaitForSeconds(1);
        IceImage.SetActive(false);
    }

    #endregion
}
