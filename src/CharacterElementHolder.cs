/*
 * Asset that stores a serialized list of CharacterElement entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterElementHolder : ScriptableObject
{
	public List<CharacterElement> content;
}
