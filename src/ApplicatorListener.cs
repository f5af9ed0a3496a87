using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drag-and-drop and contact listener for the screens' tools. While enabled, its object follows
/// the drag. It knows the screen by GameManager.currentScene and calls that screen's view, so
/// contacts on one screen never reach another screen's methods.
/// </summary>
public class ApplicatorListener : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    public string id;

    #region PUBLICFUNCTIONS

    public void OnBeginDrag(PointerEventData eventData)
    {
        switch (GameManager.instance.currentScene)
        {
            case GameUtils.BABY_DRESSUP_SCENE:
                BabyDressUpView babyDressUp = FindObjectOfType<BabyDressUpView>();
                // The syringe draws medicine only while the medicine is still on screen.
                if (gameObject == babyDressUp.injection && babyDressUp.injectionMedicine.activeSelf)
                {
                    babyDressUp.OnBeginDragOfInjection();
                }
                else if (gameObject == babyDressUp.cloth)
                {
                    babyDressUp.OnBeginDragOfClothWithDirt();
                }
                break;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        switch (GameManager.instance.currentScene)
        {
            case GameUtils.BABY_DRESSUP_SCENE:
                BabyDressUpView babyDressUp = FindObjectOfType<BabyDressUpView>();
                if (gameObject == babyDressUp.cloth)
                {
                    babyDressUp.OnEndDragOfCloth();
                }
                break;
        }
    }

    #endregion

    #region PRIVATEFUNCTIONS

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!enabled)
        {
            return;
        }

        switch (GameManager.instance.currentScene)
        {
            case GameUtils.BABY_DRESSUP_SCENE:
                BabyDressUpView babyDressUp = FindObjectOfType<BabyDressUpView>();
                // Each of these contacts ends the tool's drags until the view enables it again.
                if (gameObject == babyDressUp.mask && other.gameObject == babyDressUp.maskFixPoint.gameObject)
                {
                    enabled = false;
                    babyDressUp.OnEnterCollisionOfMask();
                }
                else if (gameObject == babyDressUp.injection && other.gameObject == babyDressUp.injectionMedicine)
                {
                    enabled = false;
                    babyDressUp.OnCollisionOfInjectionWithMedicine();
                }
                else if (gameObject == babyDressUp.injection && other.gameObject == babyDressUp.baby)
                {
                    enabled = false;
                    babyDressUp.OnCollisionOfInjectionWithBaby();
                }
                else
                {
                    OnTriggerStay2D(other);
                }
                break;
        }
    }

    /// <summary>
    /// Called for every frame the contact lasts. Only the cotton on the dust acts on it: each frame
    /// rubs a little more dirt away.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (!enabled)
        {
            return;
        }

        switch (GameManager.instance.currentScene)
        {
            case GameUtils.BABY_DRESSUP_SCENE:
                BabyDressUpView babyDressUp = FindObjectOfType<BabyDressUpView>();
                if (gameObject == babyDressUp.cloth && other.gameObject == babyDressUp.dust.gameObject)
                {
                    babyDressUp.OnCollsionClothWithDirt();
                }
                break;
        }
    }

    #endregion
}
