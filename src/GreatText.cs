/*
 * Shows praise banners using the child Images as a pool. Play takes an inactive image, scales it
 * up from zero at the stored origin, holds it, then moves it upward while fading it out. The image
 * is then deactivated so it can be reused.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GreatText : MonoBehaviour
{
    public static GreatText Instance;
    public float inDuration = .5f;
    public float mainDuration = 1;
    public float outDuration = .5f;
    public float Distance = 2;
    Image[] mImages;

    public Ease easeIn;
    public Ease easeOut;

    public Sprite good;
    public Sprite cool;
    public Sprite awesome;
    public Sprite divine;

    Vector3 origin;

    void Awake()
    {
        Instance = this;
        mImages = GetComponentsInChildren<Image>();
        foreach (var image in mImages)
        {
            image.gameObject.SetActive(false);
        }

        // Every banner restarts from the position this object had at Awake.
        origin = transform.position;
    }

    Image getImage()
    {
        foreach (var image in mImages)
        {
            if (!image.gameObject.activeInHierarchy)
            {
                image.gameObject.SetActive(true);
                return image;
            }
        }

        // When every image is showing, null is returned and Play does nothing.
        return null;
    }

    public void Play(Sprite sprite)
    {
        Image mImage = getImage();
        if (mImage == null)
        {
            return;
        }

        mImage.color = Color.white;
        mImage.sprite = sprite;
        mImage.transform.localScale = Vector3.zero;
        mImage.transform.position = origin;

        Tween tweenIn = mImage.transform.DOScale(1.5f, inDuration).SetEase(easeIn);

        // Both exit tweens are created paused and only started when the scale-in completes. With
        // the defaults the banner takes 0.5 s in, holds 1 s, then rises Distance units over 0.5 s,
        // about 2 s in all.
        Tween tweenOut1 = mImage.transform.DOMoveY(Distance, outDuration).SetEase(easeOut).SetRelative()
            .SetDelay(mainDuration).Pause();

        Tween tweenOut2 = mImage.DOFade(0, outDuration).SetDelay(mainDuration).SetEase(easeOut).Pause();

        tweenIn.Play().OnComplete(() =>
        {
            tweenOut1.Play();
            // Deactivating on fade completion returns the image to the pool.
            tweenOut2.Play().OnComplete(() => { mImage.gameObject.SetActive(false); });
        });
    }
}
