using UnityEngine;

/// <summary>
/// The two scenes, as the editor would have saved them: each object the code looks up, with the
/// scripts it finds on it. Everything else comes from placeholders.
/// </summary>
public static class Scenes
{
	public const string UIRoot = "GameUIManager/Game 2D UI/Anchor Center/CenterPanel";

	public static void Register()
	{
		Engine.RegisterScene("Loading", BuildLoading);
		Engine.RegisterScene("Game", BuildGame);
	}

	/// <summary>The object at path, built by the scene (the parts above it may be placeholders).</summary>
	static GameObject Make(string path, params System.Type[] scripts)
	{
		int cut = path.LastIndexOf('/');
		Transform parent = cut < 0 ? null : GameObject.Find(path.Substring(0, cut)).transform;
		string name = path.Substring(cut + 1);
		GameObject go = null;
		foreach (GameObject root in Engine.Roots)
			if (parent == null && root.name == name) go = root;
		for (int i = 0; parent != null && i < parent.childCount; i++)
			if (parent.GetChild(i).name == name) go = parent.GetChild(i).gameObject;
		if (go == null)
		{
			go = new GameObject(name);
			go.transform.SetParent(parent, false);
		}
		foreach (System.Type t in scripts) go.AddComponent(t);
		return go;
	}

	/// <summary>The first scene: the loading bar, the loaders and the objects kept across the load.</summary>
	static void BuildLoading()
	{
		Make(UIRoot + "/Loading/Center/Progress Bar", typeof(UISlider));
		Make("GameLogin", typeof(GameLogin));
		Make("DownLoadManager", typeof(DownLoadManager));
		Make("AndroidMessage", typeof(AndroidMessage));
		Make("Save", typeof(Save));
	}

	static void BuildGame()
	{
		Make("GameRunner", typeof(GameRunner));

		GameObject ui = Make("GameUIManager", typeof(GameUIManager), typeof(InternalGameTask));
		Make(UIRoot + "/Challenge", typeof(InternalChallenge));
		Make(UIRoot + "/OpenBoxPanel", typeof(InternalEncouragement));
		TweenPosition taskTween = Make(UIRoot + "/TaskPanel/TopPanel", typeof(TweenPosition)).GetComponent<TweenPosition>();
		taskTween.eventReceiver = ui;
		taskTween.enabled = false;

		MapManager map = Make("MapManager", typeof(MapManager)).GetComponent<MapManager>();
		map.Version = 1;
		map.MapVersion = 1;
		map.MapNumber = 10;
		map.map_totle_number = 2;
		map.numberOfObjects = 4;
		map.recycleOffset = 60;
		Make("GameMap");
		Make("MapTemp");

		GameObject player = Make("Player", typeof(CharacterController), typeof(ColliderManager), typeof(TweenPosition));
		player.GetComponent<TweenPosition>().enabled = false;
		Make("Player/CharacterInit/chacater");
		foreach (string visual in new[] { "fly", "gun", "motor", "xie", "big_jump" })
			Make("Player/" + visual).SetActive(false);
		foreach (string effect in new[] { "hitcar", "eatCore", "eat_daojusmoke", "banjiao" })
			Make("Player/" + effect, typeof(ParticleSystem));

		GameObject camera = Make("Main Camera", typeof(FllowTarget), typeof(AudioSource), typeof(Animator));
		FllowTarget follow = camera.GetComponent<FllowTarget>();
		follow.character = player.transform;
		follow.y = 2.5f;
		follow.z = -4f;
		camera.transform.position = new Vector3(0, 2.5f, -4f);

		GameObject chaser = Make("Fulisa", typeof(FllowChacater), typeof(Animation));
		FllowChacater chase = chaser.GetComponent<FllowChacater>();
		chase.character = player.transform;
		chase.y = 0.8f;
		chase.z = -4f;
		chaser.transform.position = new Vector3(0, 0, -4f);

		Make("CharacterCamera", typeof(UIViewport));
		Make("CharacterCamera/FX Fireworks 2");
		Make("CharacterConfig", typeof(CharacterChange));
		// On its own object: a button's message reaches every script on the object it is sent to,
		// and CharacterChange has handlers of the same names (so each part would step twice).
		Make("CharacterControl", typeof(CharacterControl));
	}
}
