using UnityEngine;

/// <summary>
/// The parent of a spring and of the coins along its jump, which stay hidden until the spring is
/// taken.
/// </summary>
public class SpringItem : MonoBehaviour
{
	public void SetJinbiVisable()
	{
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(true);
		}
	}
}
