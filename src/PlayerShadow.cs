/*
 * Turns this object to follow the referenced player's heading around the vertical axis only, and
 * records its starting local position.
 */
using UnityEngine;

public class PlayerShadow : MonoBehaviour {

	public	GameObject	playerRef;

	public	Vector3		baseOffset;


	void    Start()
	{
		baseOffset = this.gameObject.transform.localPosition;
	}


	void    Update()
	{
		// Only the Y euler angle is copied, so the object stays level when the player pitches or
		// rolls.
		this.gameObject.transform.rotation = Quaternion.Euler(0.0f, playerRef.transform.rotation.eulerAngles.y, 0.0f);
	}
		
    
    void    ActivateShadow(bool active)
    {
    	this.gameObject.SetActive(active);
    }
}
