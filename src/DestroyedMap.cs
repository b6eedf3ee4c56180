/*
 * Each frame, removes child objects lying 16 to 30 units behind the player on z, except those
 * tagged sky_jinbi. For example, with the player at z=100, children in [70, 84) go.
 */
using UnityEngine;

public class DestroyedMap : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    
		 
		if(GameRunner.characterController == null)
		{
		    return;
		}
		foreach (Transform child in transform) 
		{

			// Children further back than 30 units and those within 16 units are left alone.
			if (child.position.z>=GameRunner.characterController.transform.position.z-30)
			{
				if(child.position.z<GameRunner.characterController.transform.position.z-16)
				{
					if(child.gameObject.tag != "sky_jinbi")
					{
                            Destroy (child.gameObject);
					}
				}else
				{
					continue;
				}
			}
		} 
	}
}
