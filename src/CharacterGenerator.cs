using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The character's config: which character (a row of the character table) and the chosen part per
/// category out of the parts the table's characters wear. Generate builds the character from it.
/// </summary>
public class CharacterGenerator
{
	private static readonly string[] catagories = { "body", "cudges", "hand", "head", "pants", "shoes", "tail" };

	private ChacaterItem chacater;
	private Dictionary<string, CharacterElement> config = new Dictionary<string, CharacterElement>();

	/// <summary>
	/// The current character with a random part in each category.
	/// </summary>
	public void PrepareRandomConfig(string config)
	{
		Prepare(ChacaterConfig.GetMe().GetChacater());
		foreach (string catagory in catagories)
		{
			List<CharacterElement> elements = Elements(catagory);
			if (elements.Count > 0)
				this.config[catagory] = elements[Random.Range(0, elements.Count)];
		}
	}

	/// <summary>
	/// The next or previous character of the table becomes the chosen one, in its own parts.
	/// </summary>
	public void ChangeCharacter(bool next)
	{
		List<ChacaterItem> all = new List<ChacaterItem>(ChacaterConfig.GetMe().Chacater_Dictionary.Values);
		int index = all.IndexOf(ChacaterConfig.GetMe().GetChacater()) + (next ? 1 : -1);
		ChacaterItem chosen = all[(index + all.Count) % all.Count];
		ChacaterConfig.GetMe().chacaterName = chosen.player_id;
		Prepare(chosen);
	}

	/// <summary>
	/// The category's next or previous part, in the order the table lists them.
	/// </summary>
	public void ChangeElement(string catagory, bool next)
	{
		List<CharacterElement> elements = Elements(catagory);
		if (elements.Count == 0)
			return;
		int index = -1;
		for (int i = 0; i < elements.Count; i++)
		{
			if (config.ContainsKey(catagory) && elements[i].name == config[catagory].name)
				index = i;
		}
		index += next ? 1 : -1;
		config[catagory] = elements[(index + elements.Count) % elements.Count];
	}

	/// <summary>
	/// The category's part from the named bundle ("name.assetbundle").
	/// </summary>
	public void ChangeChacater(string catagory, string name)
	{
		config[catagory] = new CharacterElement(name.Replace(".assetbundle", ""), name);
	}

	/// <summary>
	/// The character's view (character/player_id) with a child per chosen part, named as the
	/// screens look it up: PlayerData.Name + "(Clone)".
	/// </summary>
	public GameObject Generate()
	{
		ChacaterItem current = ChacaterConfig.GetMe().GetChacater();
		if (chacater == null || chacater.player_id != current.player_id)
			Prepare(current);
		GameObject root = (GameObject)Object.Instantiate(Resources.Load(ResourcePath.chacacter + "/" + chacater.player_id));
		root.name = PlayerData.GetMe().Name + "(Clone)";
		Generate(root);
		return root;
	}

	/// <summary>
	/// Puts the chosen parts on a built character in place of the ones it wears.
	/// </summary>
	public void Generate(GameObject root)
	{
		foreach (Transform part in root.transform)
		{
			Object.Destroy(part.gameObject);
		}
		foreach (CharacterElement element in config.Values)
		{
			GameObject part = new GameObject(element.name);
			part.transform.SetParent(root.transform, false);
		}
	}

	/// <summary>
	/// The character with the parts its table row names.
	/// </summary>
	private void Prepare(ChacaterItem item)
	{
		chacater = item;
		config.Clear();
		string[] parts = Parts(item);
		for (int i = 0; i < catagories.Length; i++)
		{
			if (!string.IsNullOrEmpty(parts[i]))
				config[catagories[i]] = new CharacterElement(parts[i], parts[i] + ".assetbundle");
		}
	}

	private List<CharacterElement> Elements(string catagory)
	{
		List<CharacterElement> elements = new List<CharacterElement>();
		int index = System.Array.IndexOf(catagories, catagory);
		if (index < 0)
			return elements;
		foreach (ChacaterItem item in ChacaterConfig.GetMe().Chacater_Dictionary.Values)
		{
			string part = Parts(item)[index];
			if (!string.IsNullOrEmpty(part))
				elements.Add(new CharacterElement(part, part + ".assetbundle"));
		}
		return elements;
	}

	private static string[] Parts(ChacaterItem item)
	{
		return new string[] { item.player_body, item.player_cudges, item.player_hand, item.player_head, item.player_pants, item.player_shoes, item.player_tail };
	}
}
