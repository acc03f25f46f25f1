/*
 * Offers the player a choice to continue the game by watching a rewarded ad, or to decline and
 * open the totals dialog with the current score and gold. Each enable clears the click count and
 * hint text and subscribes to ad rewards; disabling unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DevOne.ADS;

public class ContinueDialog : MonoBehaviour
{
    public Button continueButton;
    public Button noButton;
    public Transform content;
    public GameObject failLoadText;
    /// <summary>
    /// Counts continue clicks since the last enable; the second click shows failLoadText.
    /// </summary>
    private int clickCountineCount;

    public float DurationScale = 0.5f;

    // Use this for initialization
    void Start()
    {
        continueButton.onClick.AddListener(OnContinueButtonClicked);
        noButton.onClick.AddListener(OnNoButtonClicked);
    }

    private void OnEnable()
    {
        failLoadText.gameObject.SetActive(false);
        clickCountineCount = 0;

        AdsManager.OnRewarded += Instance_OnVideoRewarded;
    }

    private void OnDisable()
    {
        AdsManager.OnRewarded -= Instance_OnVideoRewarded;
    }

    private void Instance_OnVideoRewarded(RewardType type)
    {
        if (type == RewardType.Continue)
        {
            // Hiding deactivates the object, which runs OnDisable and unsubscribes before the game
            // continues.
            Hide();
            GameController.Instance.Continue();
        }
    }

    void OnContinueButtonClicked()
    {
        clickCountineCount++;
        // The first click (count 1) shows nothing extra; the second (count 2) reveals the hint,
        // and each click requests the ad again.
        if (clickCountineCount > 1)
        {
            failLoadText.SetActive(true);
        }
        AdsManager.Instance.ShowReward(RewardType.Continue);

    }

    void OnNoButtonClicked()
    {
        Hide();
        GameController.Instance.totalDialog.Show(GameController.Instance.Score, GameController.Instance.earnedGold);
    }



    public void Show()
    {
        gameObject.SetActive(true);
        // Resetting the scale to zero makes each Show grow the content from nothing; OutBack
        // briefly overshoots 1.
        content.localScale = Vector3.zero;
        content.DOScale(1, DurationScale).SetEase(Ease.OutBack);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
