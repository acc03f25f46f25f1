/*
 * Builds single interface and effect components outside the game scene and drives each one the way
 * its owning screen would. Part<T> returns the component on a new inactive object. Scene.Set then
 * wires the component's private references. Tests that depend on the component's own start-up code
 * activate the object themselves and advance the engine with EngineHost.Step. Each test then
 * checks what the component shows, raises or moves.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The parts made for other screens, each created and called as its screen would.</summary>
public class PartsTests : SceneTest
{
    /// <summary>An inactive object holding T, to be wired before it is activated.</summary>
    static T Part<T>() where T : Component
    {
        var gameObject = new GameObject(typeof(T).Name);
        // The object is deactivated before AddComponent so that nothing tied to activation runs
        // until the test has wired the new component; CoinItem and SpeedButtonBox are never
        // activated here.
        gameObject.SetActive(false);
        return gameObject.AddComponent<T>();
    }

    [Fact]
    public void ACoinItemShowsItsPackAndEitherBuyButtonRaisesIt()
    {
        var item = Part<CoinItem>();
        item.gameObject.AddComponent<Image>();
        Button buy = Part<Button>(), buy2 = Part<Button>();
        Text coinText = Part<Text>(), usdText = Part<Text>();
        Scene.Set(item, "buyButton", buy);
        Scene.Set(item, "buyButton2", buy2);
        Scene.Set(item, "cointText", coinText);
        Scene.Set(item, "usdText", usdText);
        var pack = new CoinPack { coinGraphic = new Sprite("Pack") };
        int clicks = 0;
        // The handler counts only clicks that pass back this exact pack, so the final count of 2
        // shows that both buttons forward the pack given to SetUp.
        item.OnButtonCoinPackClick += clicked => clicks += clicked == pack ? 1 : 0;

        item.SetUp(pack);
        buy.onClick.Invoke();
        buy2.onClick.Invoke();

        // Only coinGraphic is set on the pack, so "100" and "0.99USD" are what SetUp shows for the
        // pack's other members left unset.
        Assert.Equal("100", coinText.text);
        Assert.Equal("0.99USD", usdText.text);
        Assert.Same(pack.coinGraphic, item.GetComponent<Image>().sprite);
        Assert.Equal(2, clicks);
    }

    [Fact]
    public void AHealthBarShowsTheNumberAndTheBarsShare()
    {
        var healthBar = Part<EnemyHealthBar>();
        var healthText = Part<Text>();
        Scene.Set(healthBar, "healthText", healthText);
        var bar = new GameObject("Bar", typeof(RectTransform), typeof(Image));
        healthBar.foreGroundHealthBar = bar.GetComponent<RectTransform>();
        healthBar.gameObject.SetActive(true);

        healthBar.DisplayEnemyHealthBar(30, 120);
        Assert.Equal("30", healthText.text);
        // A health of 30 out of 120 scales the bar to 30 / 120 = 0.25 along x.
        Assert.Equal(0.25f, bar.transform.localScale.x);

        healthBar.DisplayEnemyHealthBar(0, 120);
        // At zero health the number is cleared to an empty text rather than shown as "0".
        Assert.Equal("", healthText.text);
        healthBar.SetColorBar(Color.red);
        Assert.Equal(Color.red, healthBar.getColorBar());
    }

    [Fact]
    public void ASpeedButtonBoxRaisesItsClickAndShowsTheSpeed()
    {
        var button = Part<SpeedButtonBox>();
        var speedText = Part<Text>();
        Scene.Set(button, "speedNumberText", speedText);
        bool clicked = false;
        button.OnSpeedButtonClicked += () => clicked = true;

        button.OnMouseDown();
        button.DisplaySpeed(2);

        Assert.True(clicked);
        Assert.Equal("x2", speedText.text);
    }

    [Fact]
    public void AFixedRotationKeepsItsFirstRotationAndPlaceUnderATurningParent()
    {
        var parent = new GameObject("Parent").transform;
        var fixedRotate = Part<FixedRotate>();
        fixedRotate.transform.SetParent(parent);
        fixedRotate.transform.localPosition = new Vector3(1, 0);
        // The component watches its own transform, and after activation it is expected to keep the
        // identity rotation and the local position (1, 0) it had then.
        fixedRotate.target = fixedRotate.transform;
        fixedRotate.gameObject.SetActive(true);

        // Turning the parent by 90 degrees and moving the object to (5, 5) disturb both values,
        // and a single engine step must put them back.
        parent.rotation = Quaternion.Euler(0, 0, 90);
        fixedRotate.transform.localPosition = new Vector3(5, 5);
        EngineHost.Step();

        Assert.Equal(Quaternion.identity, fixedRotate.transform.rotation);
        Assert.Equal(1, fixedRotate.transform.localPosition.x);
        Assert.Equal(0, fixedRotate.transform.localPosition.y);
    }

    [Fact]
    public void ACoinJumpsUpAndSidewaysOnStartAndTheGoldMarkerGivesItsPlace()
    {
        var coin = Part<CoinEffect>();
        var body = coin.gameObject.AddComponent<Rigidbody2D>();
        Scene.Set(coin, "rib", body);
        coin.gameObject.SetActive(true);
        var gold = new GameObject("Gold", typeof(GoldPos));
        gold.transform.position = new Vector3(2, 3);

        EngineHost.Step();

        // The start-up push is checked only by range, with sideways speed within ±50 and upward
        // speed from 200 to 300, so the exact values drawn do not matter.
        Assert.InRange(body.velocity.x, -50, 50);
        Assert.InRange(body.velocity.y, 200, 300);
        // The test never stores the GoldPos it creates, yet the instance reached through
        // GoldPos.Instance reports the (2, 3) given to the Gold object.
        Assert.Equal(new Vector3(2, 3), GoldPos.Instance.GetPosition());
    }
}
