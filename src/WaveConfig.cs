using UnityEngine;

/// <summary>
/// Wave settings asset; nothing reads it yet, so it holds nothing.
/// </summary>
public class WaveConfig : ScriptableObject
{
}
