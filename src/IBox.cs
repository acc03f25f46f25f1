/// <summary>
/// Marks a factory of grid boxes.
/// </summary>
public interface IBox
{
}
