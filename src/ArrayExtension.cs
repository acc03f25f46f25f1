public static class ArrayExtension
{
    /// <summary>
    /// A random element; an empty array throws.
    /// </summary>
    public static T PickARandom<T>(this T[] items)
    {
        return items[UnityEngine.Random.Range(0, items.Length)];
    }
}
