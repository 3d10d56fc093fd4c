/*
 * Moves the vacuum tool with the mouse while it is dragged, keeping its local position inside x
 * from -7 to 7 and y from -8 to 11.
 */
using UnityEngine;

public class VacuumClothDragScript : MonoBehaviour {

    public Camera characterCamera;

    void OnMouseDrag()
    {
        // The tool follows the cursor only while it is already inside the box, and it is placed at
        // a fixed z of -5.
        if(transform.localPosition.x <= 7f)
        {
            if(transform.localPosition.x >= -7f)
            {
                if (transform.localPosition.y <= 11f)
                {
                    if (transform.localPosition.y >= -8f)
                    {
                        transform.position = new Vector3(characterCamera.ScreenToWorldPoint(Input.mousePosition).x, characterCamera.ScreenToWorldPoint(Input.mousePosition).y, -5f);
                    }
                }
            }
        }
        // Any axis out of range is clamped back; for example, x 7.4 becomes 7, so on the next drag
        // frame the tool follows the cursor again.
        if (transform.localPosition.x > 7f)
        {
            transform.localPosition = new Vector3(7f, transform.localPosition.y, transform.localPosition.z);
        }
        if (transform.localPosition.x < -7f)
        {
            transform.localPosition = new Vector3(-7f, transform.localPosition.y, transform.localPosition.z);
        }

        if (transform.localPosition.y > 11f)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 11f, transform.localPosition.z);
        }
        if (transform.localPosition.y < -8f)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, -8f, transform.localPosition.z);
        }
    }
}
