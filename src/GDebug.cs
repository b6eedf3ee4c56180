/*
 * Passes messages to Debug.Log only while gDebugStatus is true; it defaults to false.
 */
using UnityEngine;

//抽象出自己的debug函数，开发时开启，发布之前关闭即可.
public static class GDebug
{
	public static bool gDebugStatus {get;set;}
	public static void Log(object msg)
	{
		if (gDebugStatus)
		{
			Debug.Log(msg);
		}
	}
}
