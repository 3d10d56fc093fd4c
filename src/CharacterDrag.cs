using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Moves the character by how far the pointer has moved in world space since the drag began.
/// </summary>
public class CharacterDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    private Vector3 startDragPosition;
    private Vector3 characterStartPosition; //Position of character before drag started
    public bool shootingScene;
    private bool draging;
    public GameObject dragControlCamera;

    /// <summary>
    /// The start positions of both the character and the pointer are saved so OnDrag can add only
    /// the offset, and the character doesn't jump to the touch point.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Start Drag Character
        characterStartPosition = transform.position;

        //Worldspace of Touch    
        startDragPosition = dragControlCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);

        // Any visible shadow object is hidden as soon as a drag starts.
        if (ClothesManager.instance.shadowObject.activeInHierarchy)
        {
            ClothesManager.instance.shadowObject.SetActive(false);
        }

    }

    public void OnDrag(PointerEventData eventData)
    {
        //Calculate position of character based on start and end drag position
        transform.position = characterStartPosition + (dragControlCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition) - startDragPosition);


    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }
}
