/*
 * Moves this object to GoToPos with an eased tween after a delay, stops emission on child particle
 * systems when the move ends, then destroys the object DeleteTime seconds later.
 */
using System;
using UnityEngine;


public class CyreVik_MiniItweenShell : MonoBehaviour
{
	public Vector3 GoToPos;
	public MiniItween.EasingType GoToType;
	public string _ = "CyreVik_MiniItween壳";
	public string __ = "移动到的目标点";
	public string ___ = "开始移动时间";
	public float GoToStartTime = 1.0f;
	public string ____ = "移动时间";
	public float GoToTime = 1.0f;
	public string _____ = "删除等待时间";
	public float DeleteTime = 1.0f;
	public string ______ = "移动变速方法";

	void Start ()
	{
		Invoke ("GoTo", GoToStartTime);
		Invoke ("CloseFX", GoToStartTime + GoToTime);
		// With the defaults of 1, 1 and 1, the move starts at 1s, emission stops at 2s and the
		// object is destroyed at 3s.
		Destroy (gameObject, GoToStartTime + GoToTime + DeleteTime);
	}

	void GoTo ()
	{
		MiniItween.MoveTo (gameObject, GoToPos, GoToTime, GoToType);
	}

	void CloseFX ()
	{
		ParticleSystem[] fx = GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem p in fx) {
			p.emissionRate = 0;
		}
	}
}
