/// <summary>
/// Empty abstract base for health components, itself derived from Character.
/// </summary>
public abstract class CharacterHealth : Character
{
}
