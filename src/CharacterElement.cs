public class CharacterElement
{
}
