using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drag-and-drop and contact listener for the screens' tools. It knows the screen by
/// GameManager.currentScene and calls that screen's view.
/// </summary>
public class ApplicatorListener : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    public string id;

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }
}
