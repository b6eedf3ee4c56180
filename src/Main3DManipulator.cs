using System;
using Diagnostics = System.Diagnostics;
using UnityEngine;
using UnityDebug = UnityEngine.Debug;
using UnityRandom = UnityEngine.Random;
using UnityEngine.Analytics;

/// <summary>
/// Empty component; Unity still calls the empty Update every frame.
/// </summary>
public class Main3DManipulator : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{
	}
}
