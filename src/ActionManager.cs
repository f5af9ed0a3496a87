/*
 * Starts a looping iTween animation on its own GameObject whenever the component is enabled, and
 * stops all iTweens on that object when it is disabled. Toggling enabled therefore starts and
 * stops the effect.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Loops the animation chosen in actionType on this GameObject while the component is enabled, for
/// example the pulse that hints at a button. iTween.Stop on the object ends the loop.
/// </summary>
public class ActionManager : MonoBehaviour
{

    /// <summary>
    /// An enum value with no case below starts nothing.
    /// </summary>
    public iTweenActionType actionType;

    void OnEnable()
    {
        // The shared settings are a 0.5 s linear ping-pong. For SCALE, the object grows to 1.1 in
        // 0.5 s and shrinks back, so one pulse lasts 1 s. Some cases overwrite looptype or time.
        Hashtable table = new Hashtable();
        table.Add("time", 0.5f);
        table.Add("easetype", iTween.EaseType.linear);
        table.Add("looptype", iTween.LoopType.pingPong);

        switch (actionType)
        {
            case iTweenActionType.SCALE:
                table.Add("scale", new Vector3(1.1f, 1.1f, 1.1f));
                iTween.ScaleTo(gameObject, table);
                break;
            case iTweenActionType.ROTATE:
                table.Add("z", 15f);
                iTween.RotateTo(gameObject, table);
                break;
            case iTweenActionType.BLINKEYE:
                table.Add("scale", new Vector3(1f, 0.1f, 1f));
                iTween.ScaleTo(gameObject, table);
                break;
            case iTweenActionType.ROTATE360:
                // Loop restarts each turn from the start instead of reversing, so the spin keeps
                // going in one direction.
                table["looptype"] = iTween.LoopType.loop;
                table.Add("z", 360f);
                iTween.RotateTo(gameObject, table);
                break;
            case iTweenActionType.ROTATE360FLIPY:
                table["looptype"] = iTween.LoopType.loop;
                table.Add("y", 360f);
                iTween.RotateTo(gameObject, table);
                break;
            case iTweenActionType.SHAKE:
                table["looptype"] = iTween.LoopType.loop;
                table.Add("amount", new Vector3(0.1f, 0.1f, 0f));
                iTween.ShakePosition(gameObject, table);
                break;
            case iTweenActionType.PUNCH:
                // The punch uses 0.2 s for each way.
                table["time"] = 0.2f;
                table.Add("scale", new Vector3(1.2f, 1.2f, 1.2f));
                iTween.ScaleTo(gameObject, table);
                break;
            case iTweenActionType.BLINK:
                table.Add("scale", Vector3.zero);
                iTween.ScaleTo(gameObject, table);
                break;
        }
    }

    void OnDisable()
    {
        // Stop removes every iTween on the object, including ones started by other code.
        iTween.Stop(gameObject);
    }
}
