using UnityEngine;

/// <summary>
/// Empty component; Alalei does nothing when called.
/// </summary>
public class FulisaAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Alalei()
	{
	}

}
