/// <summary>
/// What a grid cell holds; None is an empty cell.
/// </summary>
public enum BoxType
{
    None,
    Enemy,
    Coin,
    Bullet,
    ChangeDirection,
    Laser,
    Boom
}
