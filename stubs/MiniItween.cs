// Stand-in for MiniItween: MoveTo really moves an object to a point over the given time, eased.
using UnityEngine;

public class MiniItween : MonoBehaviour
{
	public enum EasingType { Linear, EaseIn, EaseOut, EaseInOut }

	Vector3 from, to;
	float time, elapsed;
	EasingType easing;

	public static void MoveTo(GameObject obj, Vector3 position, float time, EasingType easingType)
	{
		MiniItween move = obj.AddComponent<MiniItween>();
		move.from = obj.transform.position;
		move.to = position;
		move.time = time;
		move.easing = easingType;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		float eased = easing == EasingType.EaseIn ? t * t
			: easing == EasingType.EaseOut ? t * (2f - t)
			: easing == EasingType.EaseInOut ? t * t * (3f - 2f * t)
			: t;
		transform.position = Vector3.Lerp(from, to, eased);
		if (t >= 1f) Destroy(this);
	}
}
