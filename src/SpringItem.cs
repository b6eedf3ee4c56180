using UnityEngine;

public class SpringItem : MonoBehaviour
{
	public void SetJinbiVisable()
	{
	}
}
