/*
 * Drags this object sideways with the mouse or touch. A press records where the pointer and the
 * object start. While the button is held, the object's x follows the pointer's horizontal offset
 * times speed, kept within -40 to 0.
 */
using UnityEngine;

public class ScrollCharacters : MonoBehaviour
{
	public Vector3 fingerStartPosition;
	public Vector3 startDraggingPosition;
	public float speed;
	public float draggingStartTime;
	public bool dragging;

	void Update ()
	{
		if (Input.GetMouseButtonDown(0))
		{
			fingerStartPosition = Input.mousePosition;
			startDraggingPosition = transform.position;
			dragging = true;

			draggingStartTime = Time.time;
		}
		
		if(Input.GetMouseButton(0))
		{
			float fUnit = Input.mousePosition.x - this.fingerStartPosition.x;
			// For example, a start x of -10, a pointer moved 50 pixels and a speed of 0.1 give a
			// target x of -5.
			Vector3 vTarget = new Vector3(this.startDraggingPosition.x + fUnit * speed, transform.position.y, transform.position.z);

			if(vTarget.x < -40f)
			{
				transform.position = new Vector3(-40f, transform.position.y, transform.position.z);
			}
			else if(vTarget.x > 0)
			{
				transform.position = new Vector3(0, transform.position.y, transform.position.z);
			}
			else
			{
				transform.position = vTarget;
			}
		}

		if(Input.GetMouseButtonUp(0))
		{
			dragging = false;
		}
	}
}
