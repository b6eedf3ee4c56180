/// <summary>
/// Declares a class with no fields, methods or base type.
/// </summary>
public class MapDownLoad
{
}
