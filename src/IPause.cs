/// <summary>
/// Contract for objects that can be frozen and report being frozen.
/// </summary>
public interface IPause
{
    bool IsPaused {get;}
    void Pause();
}
