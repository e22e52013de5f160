/// <summary>
/// Marks a component that spawns objects into the scene.
/// </summary>
public interface ISpawner
{
}
