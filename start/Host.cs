using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part: boots the game and turns each line of input into what the device and the
/// engine would deliver (a button's message, a swipe, a tap, the back key, a contact with map art
/// that is blank here, time passing), then shows what is on screen as text.
/// </summary>
public static class Host
{
	static readonly Vector2 screenCentre = new Vector2(400, 240);

	/// <summary>Loads the first scene and steps frames until the main menu is up (or 20 s pass).</summary>
	public static void Boot()
	{
		Application.LoadLevel("Loading");
		for (int i = 0; i < 600; i++)
		{
			Engine.Step();
			if (Application.loadedLevelName == "Game" && GameUIManager.isLoadXml && !GameUIManager.loadingPanel.activeSelf) return;
		}
	}

	/// <summary>One event: send, swipe, tap, key, trigger, hit or wait.</summary>
	public static void Run(string line)
	{
		string[] words = Words(line);
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "send":
				GameObject target = GameObject.Find(words[1]);
				// The argument: an object by its path, or "=text" for a string (the Java side's calls).
				object argument = words.Length < 4 ? null : words[3].StartsWith("=") ? (object)words[3].Substring(1) : GameObject.Find(words[3]);
				target.SendMessage(words[2], argument);
				Engine.Step();
				break;
			case "swipe":
				Vector2 to = screenCentre;
				if (words[1] == "left") to.x -= 200;
				else if (words[1] == "right") to.x += 200;
				else if (words[1] == "up") to.y += 200;
				else to.y -= 200;
				Engine.QueueInput(new[] { Finger(screenCentre, TouchPhase.Began) });
				Engine.QueueInput(new[] { Finger(to, TouchPhase.Ended) });
				Engine.Step(2);
				break;
			case "tap":
				Engine.QueueInput(new[] { Finger(screenCentre, TouchPhase.Began) });
				Engine.QueueInput(new[] { Finger(screenCentre, TouchPhase.Ended) });
				Engine.Step(2);
				break;
			case "key":
				Engine.QueueInput(new Touch[0], KeyCode.Escape);
				Engine.Step();
				break;
			case "trigger":
				GameRunner.characterController.gameObject.SendMessage("OnTriggerEnter", Contact(words[1]));
				Engine.Step();
				break;
			case "hit":
				Vector3 normal = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
				GameRunner.characterController.gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit(Contact(words[1]).gameObject, normal));
				Engine.Step();
				break;
			case "wait":
				Engine.Wait(Number(words[1]));
				break;
			default:
				Console.Error.WriteLine("unknown event: " + line);
				break;
		}
	}

	/// <summary>Words split at spaces; a quoted path may hold spaces.</summary>
	static string[] Words(string line)
	{
		List<string> words = new List<string>();
		string[] quoted = line.Trim().Split('"');
		for (int i = 0; i < quoted.Length; i++)
		{
			if (i % 2 == 1) words.Add(quoted[i]);
			else words.AddRange(quoted[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
		}
		return words.ToArray();
	}

	static Touch Finger(Vector2 at, TouchPhase phase)
	{
		return new Touch { fingerId = 0, position = at, phase = phase };
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>
	/// The map object the runner meets: the nearest one ahead with this tag or name (not a part of
	/// the runner or the camera, such as the runner's "gun"), else a part of blank art made at the
	/// runner with that tag and name. It always has a collider.
	/// </summary>
	static Collider Contact(string tagOrName)
	{
		Vector3 at = GameRunner.characterController.transform.position;
		GameObject found = GameObject.FindGameObjectsWithTag(tagOrName)
			.Concat(AllObjects().Where(o => o.name == tagOrName && o.activeInHierarchy))
			.Where(o => o.transform.position.z >= at.z - 1f && o.transform.root != GameRunner.characterController.transform && o.transform.root != GameRunner.MainCamera.transform)
			.OrderBy(o => o.transform.position.z).FirstOrDefault();
		if (found == null)
		{
			found = new GameObject(tagOrName) { tag = tagOrName };
			found.transform.SetParent(new GameObject("blank art").transform, false);
			found.transform.position = at;
		}
		return found.GetComponent<Collider>() ?? found.AddComponent<Collider>();
	}

	static IEnumerable<GameObject> AllObjects()
	{
		Stack<Transform> open = new Stack<Transform>(Engine.Roots.Select(r => r.transform));
		while (open.Count > 0)
		{
			Transform t = open.Pop();
			yield return t.gameObject;
			for (int i = 0; i < t.childCount; i++) open.Push(t.GetChild(i));
		}
	}

	/// <summary>The active panels and the texts of their active labels.</summary>
	public static string Screen()
	{
		StringBuilder text = new StringBuilder();
		text.Append("--- ").Append(Application.loadedLevelName).Append(" ---\n");
		GameObject centre = GameObject.Find(Scenes.UIRoot);
		for (int i = 0; i < centre.transform.childCount; i++)
		{
			Transform panel = centre.transform.GetChild(i);
			if (!panel.gameObject.activeSelf) continue;
			text.Append('[').Append(panel.name).Append("]\n");
			Labels(panel, "", text);
		}
		return text.ToString();
	}

	static void Labels(Transform t, string path, StringBuilder text)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			string childPath = path + child.name;
			UILabel label = child.gameObject.GetComponent<UILabel>();
			if (label != null && !string.IsNullOrEmpty(label.text)) text.Append("  ").Append(childPath).Append(": ").Append(label.text).Append('\n');
			Labels(child, childPath + "/", text);
		}
	}
}
