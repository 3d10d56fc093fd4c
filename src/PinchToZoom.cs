using UnityEngine;

/// <summary>
/// Starts disabled, so something else must enable it before pinching has any effect.
/// </summary>
public class PinchToZoom : MonoBehaviour
{

    public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
    public float orthoZoomSpeed = 0.5f;        // The rate of change of the character's scale in orthographic mode.

    void Awake()
    {
        enabled = false;
    }

    void Update()
    {
        // If there are two touches on the device...
        if (Input.touchCount == 2)
        {
            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Find the difference in the distances between each frame.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;


            // Scale the selected character based on the change in distance between the touches.
            if (GetComponent<Camera>().orthographic)
            {
                // Both axes use the same change, so a change of 0.2 at speed 0.5 takes 0.1 off
                // each scale axis.
                float x = ClothesManager.instance.selectedCharacter.transform.localScale.x - deltaMagnitudeDiff * orthoZoomSpeed;
                float y = ClothesManager.instance.selectedCharacter.transform.localScale.y - deltaMagnitudeDiff * orthoZoomSpeed;
                // A new scale is used only when x lies strictly between 0.3 and 0.7; otherwise the
                // frame is dropped instead of being clamped, and y is never checked.
                if (x < 0.7f && x > 0.3f)
                {
                    ClothesManager.instance.selectedCharacter.transform.localScale = new Vector3(x, y, ClothesManager.instance.selectedCharacter.transform.localScale.z);
                }
            }
            else
            {
                // Otherwise change the field of view based on the change in distance between the touches.
                GetComponent<Camera>().fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;

                // Clamp the field of view to make sure it's between 0 and 180.
                GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView, 0.1f, 179.9f);
            }
        }
    }


}
