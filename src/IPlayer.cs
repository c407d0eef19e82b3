/// <summary>
/// An empty interface that asks nothing of the types that implement it.
/// </summary>
public interface IPlayer
{
}
