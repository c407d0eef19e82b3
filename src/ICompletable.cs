/// <summary>
/// Something that can be finished and asked whether it is finished.
/// </summary>
public interface ICompletable
{
    bool IsCompleted();
    void Complete();
}
