/// <summary>
/// Holds no state; constructing it has no effect.
/// </summary>
public class Common
{
    public Common()
    {

    }
}
