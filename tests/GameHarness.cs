using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Boots the game as the start does (its scene builders, its host events) with the built game as
/// the install folder and a fresh temporary folder for the profile. A fresh boot first puts every
/// static of the game back as a new process has it.
/// </summary>
public static class GameHarness
{
	public static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "runner-tests-" + Guid.NewGuid().ToString("N"));

	static GameHarness()
	{
		Engine.PersistentDataPath = SaveFolder;
		Directory.CreateDirectory(SaveFolder);
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(SaveFolder, true);
		Engine.LogWriter = TextWriter.Null;
	}

	public static string SaveFile { get { return Path.Combine(SaveFolder, "PlayerData_JH_1.xml"); } }

	/// <summary>Boots afresh to the main menu; with newProfile the saved profile is removed first.</summary>
	public static void Boot(bool newProfile = true)
	{
		if (newProfile) File.Delete(SaveFile);
		Fresh();
		Scenes.Register();
		Host.Boot();
	}

	/// <summary>Every static of the game's scripts back to its first value, and an empty engine.</summary>
	public static void Fresh()
	{
		Engine.Reset();
		Engine.Errors.Clear();
		AndroidJavaClass.Calls.Clear();
		Type[] types = typeof(GameRunner).Assembly.GetTypes();
		// A type first touched while its neighbours' statics are cleared would fail for good, so
		// every initialiser runs once as the runtime runs it before anything is cleared.
		foreach (Type t in types)
			if (!t.IsGenericTypeDefinition) System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
		foreach (Type t in types)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly && !t.IsGenericTypeDefinition) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		// Static initialisers may read one another's singletons (GameAttribute first), so retry.
		var pending = new System.Collections.Generic.List<Type>(Array.FindAll(types, t => t.TypeInitializer != null && !t.IsGenericTypeDefinition));
		for (int round = 0; pending.Count > 0 && round < 5; round++)
			foreach (Type t in pending.ToArray())
				try { RunInitializer(t); pending.Remove(t); } catch (TargetInvocationException) { }
	}

	/// <summary>Runs a type's static initialiser again (reflection's Invoke on it does nothing).</summary>
	static void RunInitializer(Type t)
	{
		System.Reflection.Emit.DynamicMethod init = new System.Reflection.Emit.DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
		System.Reflection.Emit.ILGenerator il = init.GetILGenerator();
		il.Emit(System.Reflection.Emit.OpCodes.Call, t.TypeInitializer);
		il.Emit(System.Reflection.Emit.OpCodes.Ret);
		init.Invoke(null, null);
	}

	public static void Do(string hostEvent) { Host.Run(hostEvent); }

	public static string Screen { get { return Host.Screen(); } }
}
