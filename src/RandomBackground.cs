using UnityEngine;

/// <summary>
/// Shows one of its backgrounds, picked at random on Awake; a saved run keeps backgroundIndex.
/// </summary>
public class RandomBackground : MonoBehaviour
{
    public static RandomBackground Instance;

    public Sprite[] backgrounds;
    public int backgroundIndex;

    private void Awake()
    {
        Instance = this;
        backgroundIndex = Random.Range(0, backgrounds.Length);
        GetComponent<SpriteRenderer>().sprite = backgrounds[backgroundIndex];
    }
}
