/*
 * Rotates the scene's player model about its local Y axis while a pointer drags across this UI
 * element, then hands the model off to automatic rotation on release. OnEnable caches the model
 * transform from DemoSceneManager.instance, and every drag callback returns early when
 * canRotateModel() is false. OnBeginDrag records the starting pointer position and angles, which
 * OnDrag and OnEndDrag both measure against.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragModelRotateItem : MonoBehaviour
    , IBeginDragHandler
    , IDragHandler
    , IEndDragHandler
{

    float deltaEuler = 0f;
    Vector2 orginPos;
    Transform rotateModel;
    Vector3 orginEuler;

    void OnEnable()
    {
        // The transform is cached only when the manager singleton already exists at enable time.
        if (DemoSceneManager.instance != null)
            rotateModel = DemoSceneManager.instance.playerPos.transform;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if(!DemoSceneManager.instance.canRotateModel())
            return;
        // Clears the manager's isRotate flag so a drag begins from a stopped model.
        if (DemoSceneManager.instance.isRotate)
            DemoSceneManager.instance.isRotate = false;
        orginPos = eventData.position;
        orginEuler = rotateModel.localEulerAngles;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!DemoSceneManager.instance.canRotateModel())
            return;
        // Pixels map one to one onto degrees: moving the pointer 30 pixels right gives -30, so the
        // Y angle becomes the start angle minus 30.
        deltaEuler = orginPos.x - eventData.position.x;
        // Each frame recomputes from the starting angles rather than adding to the current ones,
        // and keeps the starting X and Z.
        rotateModel.localEulerAngles = new Vector3(orginEuler.x,orginEuler.y + deltaEuler,orginEuler.z);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!DemoSceneManager.instance.canRotateModel())
            return;
        // Release speed input: a 150 pixel leftward drag gives delta 150, dragLeft true, and
        // rotateModelAuto(true, 15).
        float delta = Mathf.Abs(eventData.position.x - orginPos.x);
        bool dragLeft = (eventData.position.x < orginPos.x);
        DemoSceneManager.instance.rotateModelAuto(dragLeft, delta / 10f);
        deltaEuler = 0f;
    }    
}
