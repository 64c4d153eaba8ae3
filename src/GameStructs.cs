/// <summary>
/// Two plain serializable value types: four float edges, and an int Min–Max pair.
/// </summary>
[System.Serializable]
public struct MoveRect
{
    public float Up;
    public float Down;
    public float Left;
    public float Right;
}

[System.Serializable]
public struct TwoSection
{
    public int Min;
    public int Max;
}
