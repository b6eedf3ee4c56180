/*
 * A behaviour whose Start and Update hooks currently do nothing.
 */
using System;
using UnityEngine;

public class Main3DManipulator : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{
	}
}
