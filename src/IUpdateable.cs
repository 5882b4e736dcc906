/// <summary>
/// An object updated by GameLogic instead of its own Update; it registers and deregisters itself.
/// </summary>
public interface IUpdateable
{
    void OnUpdate(float dt);
}
