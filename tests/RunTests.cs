/*
 * Plays whole runs of the game scene that SceneTest builds, advancing time with EngineHost and
 * acting through the base class helpers. Those helpers fire volleys, spawn waves and touch
 * colliders. Each test starts a run and pushes one mechanic: wave spawning, bullet hits, special
 * boxes, recall, skills, continues, saving, ice, sound or praise text. It then asserts on the
 * controller, the grid, the shared instances and stored GameInfo values. Rows count down from 8 at
 * the top, and a started run stands at score 1 with one bullet. The seed fixed by SceneTest keeps
 * random draws repeatable.
 */
using System.Linq;
using DevOne.ADS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The jobs of a run, through the example's scene and the engine host.</summary>
public class RunTests : SceneTest
{
    [Fact]
    public void StartingARunSlidesThePlayerInThenSpawnsTheFirstWave()
    {
        // A fifth of a second in, the player still sits at x = 2, and the slide to x = 0 finishes
        // within StartRun's 1.5 seconds.
        EngineHost.Run(0.2f);
        Assert.Equal(2, game.player.transform.position.x);

        StartRun();

        Assert.Equal(0, game.player.transform.position.x, 3);
        Assert.True(game.tutorial.activeSelf);
        Assert.False(game.isPause);
        Assert.True(game.IsPlayerTurn);
        // The first wave lands on the top row, y = 8, and its enemies start with 1 health.
        Assert.Contains(Boxes, box => box is EnemyBox enemy && enemy.y == 8 && enemy.Health == 1);
        Assert.Equal("x1", game.speedButton.GetComponentInChildren<Text>().text);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("10", game.skillOneCoinText.text);
        Assert.Equal("5", game.skillTwoCoinText.text);
        // Starting one run from the cleared world leaves the played count at 1.
        Assert.Equal(1, GameInfo.MPlayedNumber.Value);
        Assert.Same(PlayersManager.Instance.GetCurrentPlayer().playerSprite, game.player.graphic.sprite);
    }

    [Fact]
    public void AWaveComesInAtTheTopAndEveryBoxStepsDownARow()
    {
        StartRun();
        Box[] firstWave = Boxes;

        // Spawning wave 4 steps every earlier box down from row 8 to row 7, which this test
        // expects at world height -5 + 7.5 = 2.5.
        Spawn(4);

        Assert.All(firstWave, box => Assert.Equal(7, box.y));
        Assert.All(firstWave, box => Assert.Equal(-5 + 7.5f, box.transform.position.y, 3));
        Box[] newRow = Boxes.Where(box => box.y == 8).ToArray();
        // The new row holds at least one box and leaves at least one column free, because MAX_X -
        // 1 is the upper bound.
        Assert.InRange(newRow.Length, 1, game.grid.MAX_X - 1);
        Assert.Contains(newRow, box => box is CoinBox);
        // Enemies of wave 4 carry 5 health, and the second wave has raised the score from 1 to 2.
        Assert.All(newRow.OfType<EnemyBox>(), enemy => Assert.Equal(5, enemy.Health));
        Assert.Equal(2, game.Score);
        Assert.True(game.IsPlayerTurn);
    }

    [Fact]
    public void EachSpecialBoxComesOnItsOwnMultipleOfTheWave()
    {
        StartRun();
        // Each pair gives a wave number and the special box expected in its top row. The waves are
        // spawned in this order within one run, so earlier rows have already stepped down when
        // each one is checked.
        foreach (var (wave, type) in new[] { (4, BoxType.Coin), (6, BoxType.ChangeDirection), (8, BoxType.Laser), (10, BoxType.Boom), (1, BoxType.Bullet) })
        {
            Spawn(wave);
            Assert.Contains(Boxes, box => box.y == 8 && box.BoxType == type);
        }
    }

    [Fact]
    public void BoostedWavesDoubleOrTripleHealthWithTheirColourAndSprite()
    {
        StartRun();
        var seen = new System.Collections.Generic.HashSet<int>();
        // Wave 14 is spawned eight times to collect boosted enemies; with a base health of 15, a
        // health of 30 or 45 marks a doubled or tripled enemy.
        for (int i = 0; i < 8; i++)
        {
            Spawn(14);
            foreach (EnemyBox enemy in Boxes.Where(box => box.y == 8).OfType<EnemyBox>())
            {
                // Dividing by 15 recovers the rate, and the next assertion rejects any health that
                // is not an exact multiple of 15.
                int rate = enemy.Health / 15;
                seen.Add(rate);
                Assert.Equal(enemy.Health, rate * 15);
                // Rates 1, 2 and 3 index green, yellow and red, and the sprite name starts with
                // "Zombie" for rate 1 and with "ZombieX2" or "ZombieX3" otherwise.
                Assert.Equal(new[] { Color.green, Color.yellow, Color.red }[rate - 1], enemy.GetHealthBarColor());
                Assert.StartsWith(rate == 1 ? "Zombie" : "ZombieX" + rate, enemy.Graphic.sprite.name);
            }
        }

        // Across the eight spawns under the fixed seed, all three rates must appear.
        Assert.Equal(new[] { 1, 2, 3 }, seen.OrderBy(rate => rate));
    }

    [Fact]
    public void WaveOneAlwaysHoldsAnEnemy()
    {
        StartRun();
        // Forty different seeds each reseed the random draws before a wave-1 spawn, and every box
        // is killed before the next seed so that only the new row is seen.
        for (int seed = 0; seed < 40; seed++)
        {
            UnityEngine.Random.InitState(seed);
            Spawn(1);
            Assert.Contains(Boxes, box => box.y == 8 && box is EnemyBox);
            foreach (var box in Boxes) box.Dead();
        }
    }

    [Fact]
    public void ReleasingThePointerFiresTheVolleyOneBulletAfterAnother()
    {
        StartRun();
        // Two extra bullets make a volley of three; right after the release only one is out, and
        // half a second later all three are.
        game.player.AddMoreBullet(2);

        Fire(new Vector3(3, 0));
        Assert.Single(BulletFactory.Instance.GetAllActive());
        EngineHost.Run(0.5f);

        var bullets = BulletFactory.Instance.GetAllActive().Select(bullet => bullet.GetComponent<Bullet>()).ToArray();
        Assert.Equal(3, bullets.Length);
        // All bullets share one velocity, the direction (3, 6) normalized and scaled to speed 10.
        Assert.All(bullets, bullet => Assert.Equal(0, Vector2.Distance(new Vector2(3, 6).normalized * 10, bullet.CurrentVelocity), 3));
        Assert.False(game.player.isSpawning);
        Assert.False(game.IsPlayerTurn);

        // A second release while the volley is still out fires nothing more, so the count stays at
        // 3.
        EngineHost.ReleasePointer(Vector3.zero);
        EngineHost.Run(0.5f);
        Assert.Equal(3, BulletFactory.Instance.GetAllActive().Count);
    }

    [Fact]
    public void BulletsWoundAndKillEnemiesAndTheFourthKillOfATurnIsPraised()
    {
        StartRun();
        Bullet bullet = Fire();
        var enemies = Enumerable.Range(0, 4).Select(x => (EnemyBox)EnemeyBoxFactory.Instance.Create(game.grid, x, 5)).ToArray();
        // Four enemies in row 5 get 2 health each, so the first hit shows "1" and brings out no
        // praise image yet.
        foreach (var enemy in enemies) enemy.SetHealth(2, 2, Color.green);

        Touch(bullet, enemies[0]);
        Assert.Equal("1", enemies[0].GetComponentInChildren<Text>().text);
        Assert.Empty(GreatText.Instance.GetComponentsInChildren<Image>());

        // Two more touches per enemy kill all four, including the first enemy, which already took
        // a hit.
        foreach (var enemy in enemies)
        {
            Touch(bullet, enemy);
            Touch(bullet, enemy);
        }

        Assert.All(enemies, enemy => Assert.False(enemy.gameObject.activeSelf));
        Assert.Null(game.grid.boxGrid[0, 5]);
        Assert.Equal(4, game.KilledEnemyNumberTurn);
        // Each death particle shows the running count of kills this turn, 1 to 4, and the fourth
        // kill brings out exactly one praise image.
        var numbers = EnemyDeadParticleFactory.Instance.GetAllActive().Select(particle => particle.GetComponent<EnemyDeadParticle>().numberText.text);
        Assert.Equal(new[] { "1", "2", "3", "4" }, numbers);
        Assert.Single(GreatText.Instance.GetComponentsInChildren<Image>());
    }

    [Fact]
    public void ACoinBoxHitPaysCoinsAndTheRunsGold()
    {
        StartRun();
        Spawn(4);
        Box coin = Find(BoxType.Coin);

        Touch(Fire(), coin);

        Assert.False(coin.gameObject.activeSelf);
        Assert.Null(game.grid.boxGrid[coin.x, coin.y]);
        // One coin from the box itself and one from GameController's box-type switch.
        Assert.Equal(2, GameInfo.MCoin.Value);
        // The run's gold total, shown later in the total dialog, rises by 1 for this hit.
        Assert.Equal(1, game.earnedGold);
    }

    [Fact]
    public void ABulletBoxFliesToThePlayerAndAddsABullet()
    {
        StartRun();
        Spawn(1);
        Box bulletBox = Find(BoxType.Bullet);

        Touch(Fire(), bulletBox);
        // The 1.5 seconds let the hit box fly to the player before it is checked as gone, and the
        // player's bullet count goes from 1 to 2.
        EngineHost.Run(1.5f);

        Assert.False(bulletBox.gameObject.activeSelf);
        Assert.Equal(2, game.player.CurrentBulletNumber);
    }

    [Fact]
    public void ALaserBoxFlashesItsRayThatWoundsWhatItTouchesAndGoesAtTheNextStep()
    {
        StartRun();
        Spawn(8);
        var laser = (LaserBox)Find(BoxType.Laser);
        var enemy = (EnemyBox)Find(BoxType.Enemy);
        int health = enemy.Health;

        // Hitting the laser box adds a LaserRay child; touching the ray with an enemy subtracts
        // the ray's Damage from that enemy, and 0.1 seconds later the ray is gone.
        Touch(Fire(), laser);
        var ray = laser.GetComponentInChildren<LaserRay>();
        Assert.NotNull(ray);
        Touch(ray, enemy);
        Assert.Equal(health - ray.Damage, enemy.Health);
        EngineHost.Run(0.1f);
        Assert.Null(laser.GetComponentInChildren<LaserRay>());

        // Spawning wave 0 runs one more grid step, and only after it is the used laser box gone.
        Spawn(0);
        Assert.False(laser.gameObject.activeSelf);
    }

    [Fact]
    public void ADirectionBoxSendsTheBulletUpAnotherWayAndGoesAtTheNextStep()
    {
        StartRun();
        Spawn(6);
        Box direction = Find(BoxType.ChangeDirection);
        Bullet bullet = Fire(new Vector3(3, 0));

        Touch(bullet, direction);

        // The bounce keeps speed 10 and a level or upward y, but the x direction must differ from
        // the original (3, 6) aim.
        Assert.Equal(10, bullet.CurrentVelocity.magnitude, 3);
        Assert.True(bullet.CurrentVelocity.y >= 0);
        Assert.NotEqual(new Vector2(3, 6).normalized.x, bullet.CurrentVelocity.normalized.x);
        Spawn(0);
        Assert.False(direction.gameObject.activeSelf);
    }

    [Fact]
    public void ABoomBoxPushesEveryBoxBackARowAndGoesAtTheNextStep()
    {
        StartRun();
        // Wave 10 brings the boom box in at row 8, and the wave-0 spawn steps it down to row 7 so
        // the blast has room to push it back.
        Spawn(10);
        Spawn(0);
        Box boom = Find(BoxType.Boom);
        Box[] others = Boxes.Where(box => box != boom).ToArray();
        var rows = others.Select(box => box.y).ToArray();

        Touch(Fire(), boom);
        EngineHost.Run(0.5f);

        // After the blast every box has its row number raised by 1; the boom box returns to 8 and
        // each other box's y rises by 1.
        Assert.Equal(8, boom.y);
        Assert.Equal(rows.Select(row => row + 1), others.Select(box => box.y));
        Spawn(0);
        Assert.False(boom.gameObject.activeSelf);
    }

    [Fact]
    public void WhenEveryBulletIsBackTheNextWaveComesAndTheTurnResets()
    {
        StartRun();
        // One extra bullet makes a volley of two, and the first returning bullet is placed at x =
        // 1.5 so the player moves there.
        game.player.AddMoreBullet(1);
        Fire();
        EngineHost.Run(0.5f);
        var bullets = BulletFactory.Instance.GetAllActive().Select(bullet => bullet.GetComponent<Bullet>()).ToArray();
        bullets[0].transform.position = new Vector3(1.5f, -6);
        game.skillOneCoin = 20;
        game.KilledEnemyNumberTurn = 3;

        // The first bullet back shows one hit effect and moves the player to its x, but the score
        // stays at 1 until the second bullet is back.
        Touch(bullets[0], game.bottomCheckBulletBack);
        Assert.Single(HitEnemyEffectFactory.Instance.GetAllActive());
        EngineHost.Run(0.5f);
        Assert.Equal(1.5f, game.player.transform.position.x, 3);
        Assert.Equal(1, game.Score);

        Touch(bullets[1], game.bottomCheckBulletBack);
        EngineHost.Run(0.5f);
        // Once both bullets are back the next wave spawns with currentWave 1 and score 2, the
        // skill price text shows the 20 set earlier, and the kill count resets to 0.
        Assert.Equal(1, game.grid.currentWave);
        Assert.Equal(2, game.Score);
        Assert.Equal("20", game.skillOneCoinText.text);
        Assert.Equal(0, game.KilledEnemyNumberTurn);
        Assert.True(game.IsPlayerTurn);
    }

    [Fact]
    public void ABulletStuckBetweenWallsBendsDownThenPulsesTheRecallButton()
    {
        StartRun();
        Bullet bullet = Fire(new Vector3(3, 0));
        var wall = GameObject.FindGameObjectsWithTag("Wall")[0].transform;
        Vector2 velocity = bullet.CurrentVelocity;
        Transform recallButton = game.callBackButton.transform;

        // Five wall touches leave the vertical speed alone, and the sixth bends the bullet
        // downward while keeping speed 10.
        for (int i = 0; i < 5; i++) Touch(bullet, wall);
        Assert.Equal(velocity.y, bullet.CurrentVelocity.y);
        Touch(bullet, wall);
        Assert.True(bullet.CurrentVelocity.y < velocity.y);
        Assert.Equal(10, bullet.CurrentVelocity.magnitude, 3);

        // Two more touches, eight in all, leave the recall button at scale 1, and the ninth makes
        // it pulse larger.
        for (int i = 0; i < 2; i++) Touch(bullet, wall);
        EngineHost.Run(0.1f);
        Assert.Equal(1, recallButton.localScale.x);
        Touch(bullet, wall);
        EngineHost.Run(0.1f);
        Assert.True(recallButton.localScale.x > 1);
    }

    [Fact]
    public void TheRecallFliesEveryBulletHomeAndEndsTheTurn()
    {
        StartRun();
        game.player.AddMoreBullet(2);
        // Ten coins pay for skill one, which is bought mid-volley so that it is in use when the
        // recall is pressed.
        GameInfo.MCoin.Value = 10;
        Bullet bullet = Fire();
        game.skillOneButton.onClick.Invoke();
        Assert.True(game.skillOne.IsUsing);

        game.callBackButton.onClick.Invoke();
        EngineHost.Run(0.1f);
        // A tenth of a second after the recall, the bullet is level with the player to one
        // decimal, and half a second later no bullet is active.
        Assert.Equal(game.player.transform.position.y, bullet.transform.position.y, 1);
        EngineHost.Run(0.5f);

        Assert.Empty(BulletFactory.Instance.GetAllActive());
        Assert.False(game.player.isSpawning);
        Assert.False(game.skillOne.IsUsing);
        Assert.False(game.skillOne.gameObject.activeSelf);
        // The recall ends the turn: the skill stops and hides, the next wave raises the score to
        // 2, and the player may act again.
        Assert.Equal(2, game.Score);
        Assert.True(game.IsPlayerTurn);
    }

    [Fact]
    public void TheSpeedButtonCyclesTheSpeedAndTheTimeScale()
    {
        StartRun();
        // Each click steps the speed 1 → 2 → 3 → 1, and both the label and Time.timeScale follow
        // it.
        foreach (int speed in new[] { 2, 3, 1 })
        {
            game.speedButton.onClick.Invoke();
            Assert.Equal("x" + speed, game.speedButton.GetComponentInChildren<Text>().text);
            Assert.Equal(speed, Time.timeScale);
        }
    }

    [Fact]
    public void SkillOneBuysAShieldThatSweepsWhileBulletsFlyAndCostsMoreEachUse()
    {
        StartRun();
        Text say = game.playerSayText.sayText;
        game.skillOneButton.onClick.Invoke();
        // With no coins the purchase is refused with a spoken message.
        Assert.Equal("Not enough money!", say.text);
        Assert.True(say.gameObject.activeSelf);

        // Twenty-five coins are enough, but nothing is spent while no volley is in flight.
        GameInfo.MCoin.Value = 25;
        game.skillOneButton.onClick.Invoke();
        Assert.Equal(25, GameInfo.MCoin.Value);

        Fire();
        // During the volley the first use costs 10 (25 → 15) and raises the price to 15; the
        // shield moves within half a second, and a further press answers "Using!".
        game.skillOneButton.onClick.Invoke();
        Assert.Equal(15, GameInfo.MCoin.Value);
        Assert.Equal(15, game.skillOneCoin);
        Assert.True(game.skillOne.gameObject.activeSelf);
        float x = game.skillOne.transform.position.x;
        EngineHost.Run(0.5f);
        Assert.NotEqual(x, game.skillOne.transform.position.x);
        game.skillOneButton.onClick.Invoke();
        Assert.Equal("Using!", say.text);

        // Six seconds later the shield has stopped and hidden, and the next press pays the new
        // price of 15 (15 → 0) and raises it to 20.
        EngineHost.Run(6);
        Assert.False(game.skillOne.IsUsing);
        Assert.False(game.skillOne.gameObject.activeSelf);
        Assert.False(say.gameObject.activeSelf);
        game.skillOneButton.onClick.Invoke();
        Assert.Equal(0, GameInfo.MCoin.Value);
        Assert.Equal(20, game.skillOneCoin);
    }

    [Fact]
    public void SkillTwoBuysTheSpecialGunForTheNextVolley()
    {
        StartRun();
        game.skillTwoButton.onClick.Invoke();
        Assert.Equal("Not enough money!", game.playerSayText.sayText.text);

        // Eight coins buy skill two at 5, leaving 3, and its price rises to 8; a second press
        // before firing answers "Used!".
        GameInfo.MCoin.Value = 8;
        game.skillTwoButton.onClick.Invoke();
        Assert.Equal(3, GameInfo.MCoin.Value);
        Assert.Equal(8, game.skillTwoCoin);
        game.skillTwoButton.onClick.Invoke();
        Assert.Equal("Used!", game.playerSayText.sayText.text);

        // The next volley's first bullet does 2 damage, and half a second later the special gun is
        // no longer in use.
        Assert.Equal(2, Fire().Damage);
        EngineHost.Run(0.5f);
        Assert.False(game.player.UsingSpecialGun());
    }

    [Fact]
    public void ABeatenHighScoreIsStoredAndPosted()
    {
        // A stored best of 1 is left alone at the start of the run; the next wave lifts the score
        // to 2, which is stored and reported in the log.
        GameInfo.MHighScore.Value = 1;
        StartRun();
        Assert.Equal(1, GameInfo.MHighScore.Value);

        string log = Log(() => Spawn(0));

        Assert.Equal(2, GameInfo.MHighScore.Value);
        Assert.Contains("high score 2 posted", log);
    }

    [Fact]
    public void AnEnemyAtTheBottomOffersOneContinueThenEndsTheRun()
    {
        StartRun();
        // An enemy touching the bottom checker pauses play and, after one step, opens the continue
        // dialog.
        Touch(Find(BoxType.Enemy), game.bottomChecker);
        EngineHost.Step();
        Assert.True(game.continueDialog.gameObject.activeSelf);
        Assert.True(game.isPause);

        // Continuing closes the dialog; after three seconds every box sits on row 8, currentWave
        // reads 1, and play resumes.
        game.continueDialog.continueButton.onClick.Invoke();
        Assert.False(game.continueDialog.gameObject.activeSelf);
        EngineHost.Run(3);
        Assert.Equal(1, game.grid.currentWave);
        Assert.All(Boxes, box => Assert.Equal(8, box.y));
        Assert.False(game.isPause);

        game.earnedGold = 4;
        // A second bottom touch skips the continue offer and opens the total dialog with the score
        // and the 4 gold set here, and the log records the full-screen ad.
        string log = Log(() => Touch(Find(BoxType.Enemy), game.bottomChecker));
        Assert.True(game.totalDialog.gameObject.activeSelf);
        Assert.False(game.continueDialog.gameObject.activeSelf);
        Assert.Equal(game.Score.ToString(), game.totalDialog.scoreText.text);
        Assert.Equal("4", game.totalDialog.goldText.text);
        Assert.Contains("full-screen ad", log);
    }

    [Fact]
    public void NoAtTheContinueDialogOpensTheTotal()
    {
        StartRun();
        Touch(Find(BoxType.Enemy), game.bottomChecker);
        EngineHost.Step();

        // Declining goes straight to the total dialog, which shows score 1 and no gold.
        game.continueDialog.noButton.onClick.Invoke();

        Assert.False(game.continueDialog.gameObject.activeSelf);
        Assert.True(game.totalDialog.gameObject.activeSelf);
        Assert.Equal("1", game.totalDialog.scoreText.text);
        Assert.Equal("0", game.totalDialog.goldText.text);
    }

    [Fact]
    public void PausingTheAppDuringPlaySavesTheRun()
    {
        // Pausing the app before a run has started saves nothing.
        EngineHost.Pause(true);
        Assert.False(GameInfo.MContinueSaveGame.Value);
        StartRun();
        game.grid.iceTurn = 2;

        // Pausing mid-run saves one entry per grid cell together with the run's score, bullets,
        // player x, background, the ice turns set just before, and both skill prices.
        EngineHost.Pause(true);

        Assert.True(GameInfo.MContinueSaveGame.Value);
        GameSave save = GameInfo.MSaveGame.Value;
        Assert.Equal(game.grid.MAX_X * game.grid.MAX_Y, save.boxList.Count);
        SaveBox enemy = save.boxList.First(box => box.Type == BoxType.Enemy);
        Assert.Equal(1, enemy.CurrentHealth);
        Assert.Equal(Color.green, enemy.CurrentHealthBarColor);
        Assert.Equal(1, save.Score);
        Assert.Equal(1, save.CurrentBullet);
        Assert.Equal(0, save.PlayerPosition.x, 3);
        Assert.Equal(RandomBackground.Instance.backgroundIndex, save.BackgroundIndex);
        Assert.Equal(2, save.IceTurn);
        Assert.Equal(10, save.skillOneCoin);
        Assert.Equal(5, save.skillTwoCoin);
        Assert.True(save.isSaved);
    }

    [Fact]
    public void IceFreezesEveryBoxAndSkipsWavesAndScoreUntilItsTurnsRunOut()
    {
        StartRun();
        // Two ice turns freeze every box; the first spawn only counts the ice down to 1, while the
        // second counts it to 0, steps the boxes, raises the score and melts the ice, whose image
        // hides a second later.
        game.grid.MakeIce(2);
        EngineHost.Run(1);
        Assert.All(Boxes, box => Assert.True(box.Ice.activeSelf));
        Assert.True(game.grid.IceImage.activeSelf);

        Spawn(1);
        Assert.Equal("1", game.grid.iceTurnText.text);
        Assert.All(Boxes, box => Assert.Equal(8, box.y));
        Assert.Equal(1, game.Score);

        Spawn(1);
        Assert.Equal("0", game.grid.iceTurnText.text);
        Assert.Contains(Boxes, box => box.y == 7);
        Assert.Equal(2, game.Score);
        Assert.All(Boxes, box => Assert.False(box.Ice.activeSelf));
        EngineHost.Run(1);
        Assert.False(game.grid.IceImage.activeSelf);
    }

    [Fact]
    public void SoundsPlayUnlessSoundIsOffAndTheMusicFollowsItsSetting()
    {
        // Music is switched off before the step, so the background music source starts muted.
        GameInfo.MMusicOn.Value = false;
        EngineHost.Step();
        GamePlaySound sound = GamePlaySound.Instance;
        AudioSource[] hitSources = sound.hitSoundParent.GetComponentsInChildren<AudioSource>();
        AudioSource[] laserSources = sound.laserSoundParent.GetComponentsInChildren<AudioSource>();
        Assert.True(BackGroundMusic.Instance.GetComponent<AudioSource>().mute);

        // With sound off, neither the one-shot source nor any pooled hit source plays.
        GameInfo.MSound.Value = false;
        sound.PlayOneShot(sound.coinHitClip);
        sound.PlayHitSound();
        Assert.False(sound.GetComponent<AudioSource>().isPlaying);
        Assert.DoesNotContain(hitSources, source => source.isPlaying);

        // With sound on, two hit sounds play on two separate pooled sources, and exactly one laser
        // source plays.
        GameInfo.MSound.Value = true;
        sound.PlayOneShot(sound.coinHitClip);
        sound.PlayHitSound();
        sound.PlayHitSound();
        sound.PlayLaserSound();
        Assert.True(sound.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(2, hitSources.Count(source => source.isPlaying));
        Assert.Single(laserSources, source => source.isPlaying);

        // A second BackGroundMusic object is destroyed after one step, so its reference tests
        // false as a destroyed Unity object.
        var secondMusic = new GameObject("Music", typeof(AudioSource), typeof(BackGroundMusic));
        EngineHost.Step();
        Assert.False(secondMusic);
    }

    [Fact]
    public void APraiseScalesInThenFloatsUpFadesAndHides()
    {
        GreatText great = GreatText.Instance;
        // The praise image starts at scale 0 and reaches 1.5 by 0.55 seconds. By 1.75 seconds it
        // has risen above its parent and is part faded, and half a second later it is hidden.
        great.Play(great.good);
        Image image = great.GetComponentInChildren<Image>();
        Assert.Same(great.good, image.sprite);
        Assert.Equal(0, image.transform.localScale.x);

        EngineHost.Run(0.55f);
        Assert.Equal(1.5f, image.transform.localScale.x);
        EngineHost.Run(1.2f);
        Assert.True(image.transform.position.y > great.transform.position.y);
        Assert.InRange(image.color.a, 0.01f, 0.99f);
        EngineHost.Run(0.5f);
        Assert.False(image.gameObject.activeSelf);
    }
}
