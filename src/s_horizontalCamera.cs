/*
 * Moves the camera along x between minH and maxH, using the Horizontal axis or by pushing the
 * pointer against the screen edges, but only while Global._canWeCameraControll is set and the
 * pointer is inside the window. Separately, it scrolls the library deck offset in Global with the
 * wheel or the arrow keys when the deck is taller than 293.
 */
using UnityEngine;
using System.Collections.Generic;  // To use Lists, include this

[System.Serializable]
public class s_HorizontalCamera : MonoBehaviour {
	public float moveSpeed;
	public float minH;
	public float maxH;



	public s_HorizontalCamera () {}

	public virtual void Update () {
		float deltaTime = Time.deltaTime;
		
		Vector3 mousePosition = Input.mousePosition;
		
		if (Global._canWeCameraControll && !(mousePosition.x < 0 || mousePosition.x > Screen.width || mousePosition.y < 0 || mousePosition.y > Screen.height))
		{
			if (Input.GetAxis("Horizontal") != 0)
			{
				float realStep = Input.GetAxis("Horizontal") * deltaTime * moveSpeed * 1f;
				if (realStep != 0) letsMoveCamera(realStep);
			}
			else
			{
				// Edge scrolling uses a fixed 0.2 step per frame, not scaled by deltaTime, inside
				// a 5-pixel band at either edge.
				if (mousePosition.x >= 0 && mousePosition.x <= 5)
					letsMoveCamera(-0.2f);
				else if (mousePosition.x >= Screen.width - 5 && mousePosition.x <= Screen.width)
					letsMoveCamera(0.2f);
			}
		}
		

		// The offset stays between 0 and -(height - 293); for height 500 that is [-207, 0].
		if (Global._library_deck_height > 293)
		{
			float wheelstep = 0;
			
			if (Input.GetAxis("Mouse ScrollWheel") != 0)
			{
				wheelstep = Input.GetAxis("Mouse ScrollWheel") * deltaTime * moveSpeed * 50f;
			}
			else if (Input.GetKey(KeyCode.UpArrow))
			{
				wheelstep = 1f * deltaTime * moveSpeed * 10f;
			}
			else if (Input.GetKey(KeyCode.DownArrow))
			{
				wheelstep = -1f * deltaTime * moveSpeed * 10f;
			}
			
			if (Global._library_deck_offset_y + wheelstep > 0)
				Global._library_deck_offset_y = 0;
			else if (Global._library_deck_offset_y + wheelstep <= 0 && Global._library_deck_offset_y + wheelstep >= -(Global._library_deck_height - 293))
				Global._library_deck_offset_y = wheelstep < 0 ? Mathf.FloorToInt(Global._library_deck_offset_y + wheelstep) : Mathf.CeilToInt(Global._library_deck_offset_y + wheelstep);
			else if (Global._library_deck_offset_y + wheelstep < -(Global._library_deck_height - 293))
				Global._library_deck_offset_y = (int)-(Global._library_deck_height - 293);
		}
		
	}	
	
	/// <summary>
	/// Clamps to the nearest bound when the step would pass it, and translates only when x is
	/// already in range.
	/// </summary>
	void letsMoveCamera (float horizontalStep)
	{
		if (gameObject.transform.position.x + horizontalStep < minH)
		{
			gameObject.transform.position = new Vector3(minH, gameObject.transform.position.y, gameObject.transform.position.z); 
		}
		else if (gameObject.transform.position.x + horizontalStep > maxH)
		{
			gameObject.transform.position = new Vector3(maxH, gameObject.transform.position.y, gameObject.transform.position.z);
		}
		else
		{
			if (!(gameObject.transform.position.x < minH || gameObject.transform.position.x > maxH))
				gameObject.transform.Translate(horizontalStep, 0, 0);
		}
	}
}
