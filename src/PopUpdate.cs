/// <summary>
/// A popup type that adds nothing to PopManager's behaviour.
/// </summary>
public class PopUpdate : PopManager
{
}
