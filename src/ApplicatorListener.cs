using System.Collections.Generic;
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

    Vector3 dragStart;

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
            case GameUtils.FINDPATHSCENE_MODE:
                FindObjectOfType<FindPathMiniGameView>().OnBeginDragRobot(id);
                break;
            case GameUtils.WIRESCENE_MODE:
                dragStart = transform.position;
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
            case GameUtils.FINDPATHSCENE_MODE:
                FindObjectOfType<FindPathMiniGameView>().OnEndDragOfRobot(id);
                break;
            case GameUtils.WIRESCENE_MODE:
                WireMatchMiniGameView wires = FindObjectOfType<WireMatchMiniGameView>();
                // A wire end dropped on its own socket matches; anywhere else it goes back.
                if (GameManager.instance.colliderNumber == Number(transform.parent.name))
                {
                    GameManager.instance.wireTag = wires.halfWires.IndexOf(transform.parent.gameObject);
                    wires.OnWiresMatch();
                }
                else
                {
                    transform.position = dragStart;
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
            case GameUtils.FINDPATHSCENE_MODE:
                OnContactOnFindPath(other.gameObject);
                break;
            case GameUtils.WIRESCENE_MODE:
                if (other.name.StartsWith("Socket"))
                {
                    GameManager.instance.colliderNumber = Number(other.name);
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

    void OnTriggerExit2D(Collider2D other)
    {
        if (enabled && GameManager.instance.currentScene == GameUtils.WIRESCENE_MODE && other.name.StartsWith("Socket"))
        {
            GameManager.instance.colliderNumber = -1;
        }
    }

    /// <summary>
    /// A wire and its socket carry the same number at the end of their names, e.g. "Wire3" and
    /// "Socket3".
    /// </summary>
    static int Number(string name)
    {
        return int.Parse(name.Substring(name.TrimEnd("0123456789".ToCharArray()).Length));
    }

    /// <summary>
    /// The robot's own listener works while it walks; the drag handle's one builds the path cell by
    /// cell. `id` names the robot this listener belongs to.
    /// </summary>
    void OnContactOnFindPath(GameObject other)
    {
        FindPathMiniGameView findPath = FindObjectOfType<FindPathMiniGameView>();
        bool blue = id == "blueRobot";
        GameObject robot = blue ? findPath.blueRobot : findPath.redRobot;
        GameObject otherRobot = blue ? findPath.redRobot : findPath.blueRobot;
        GameObject destination = blue ? findPath.blueDestination : findPath.redDestination;
        Robots player = blue ? GameManager.instance.bluePlayer : GameManager.instance.redPlayer;

        if (gameObject == robot)
        {
            // The other robot is deactivated by the crash, so the pair crashes only once. A crash
            // ends the walk of the robot that crashed.
            if (other == otherRobot && otherRobot.activeSelf)
            {
                iTween.Stop(robot);
                iTween.Stop(otherRobot);
                findPath.DestroyRobots();
            }
            else if (other == destination)
            {
                robot.SetActive(false);
            }
            else if (other == (blue ? findPath.redDestination : findPath.blueDestination))
            {
                iTween.Stop(robot);
                findPath.DestroyRobot(id);
            }
        }
        else if (other == robot)
        {
            findPath.DisableCollidersAndPath(id);
        }
        else if (other.transform.parent == findPath.blocks.transform && other.transform.position != robot.transform.position)
        {
            // The robot's own cell is left to the contact with the robot, which clears the path.
            int cell = 0;
            while (findPath.blocks.transform.GetChild(cell) != other.transform)
            {
                cell++;
            }
            List<int> path = player.GetRobotPath();
            if (path.Count > 1 && cell == path[path.Count - 2])
            {
                player.SetLastTouchPosition(path[path.Count - 1]);
                player.SetTouchPointPosition(cell);
                findPath.RemoveBlocks(id);
            }
            else
            {
                player.SetLastTouchPosition(player.GetTouchPointPosition());
                player.SetTouchPointPosition(cell);
                player.SetRobotPath(cell);
                findPath.CreatePath(id);
                if (other.transform.position == destination.transform.position)
                {
                    findPath.BlinkLight(id);
                }
            }
        }
    }

    #endregion
}
