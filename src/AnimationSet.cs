/// <summary>
/// An empty class: it declares no fields or methods and holds no state.
/// </summary>
public class AnimationSet
{
}
