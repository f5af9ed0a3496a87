/*
 * Shows the character picker. After 0.1s it enables the buttons for the number of characters
 * stored under PlayerPrefs "UnlockedCharacters", sparkles the newest one and fades out a white
 * overlay. A click locks every button, stores the chosen index in GameManager and switches to
 * level selection 2s later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CharacterSelectionView : MonoBehaviour
{

    public Image whiteScreen;

    public GameObject characterButtons;

    // Use this for initialization
    void Start()
    {

        Invoke("SetViewContents", 0.1f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDisable()
    {
      
    }

    #region PRIVATEFUNCTIONS

    void SetViewContents()
    {

        // Enables the first N buttons, where N is the stored unlock count, and hides each one's
        // first child if it has one. Index 3 is always skipped, even when N exceeds 3.
        for (int i = 0; i < PlayerPrefs.GetInt("UnlockedCharacters"); i++)
        {
            if (i != 3)
            {
                characterButtons.transform.GetChild(i).GetComponent<Button>().enabled = true;
                if (characterButtons.transform.GetChild(i).childCount != 0)
                {
                    characterButtons.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
            }

        }

        // Sparkles the button at index count − 1, e.g. a count of 3 sparkles child 2; counts of 1
        // and 4 get no sparkle.
        if (PlayerPrefs.GetInt("UnlockedCharacters") != 1 && PlayerPrefs.GetInt("UnlockedCharacters") != 4)
        {
            ParticleManager.instance.ShowParticle(characterButtons.transform.GetChild(PlayerPrefs.GetInt("UnlockedCharacters") - 1).GetComponent<RectTransform>(), "sparkle");
        }
       
        RemoveWhiteScreen();

    }

    /// <summary>
    /// The same iTween helpers as in the dress-up view: an absolute move to x/y, a rotation to z,
    /// and a uniform scale, with callbacks resolved by name on this GameObject.
    /// </summary>
    void MoveAction(GameObject obj, RectTransform location, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0.0f, string onCompleteFunction = " ")
    {

        Hashtable table = new Hashtable();
        table.Add("x", location.position.x);
        table.Add("y", location.position.y);
        table.Add("time", time);
        table.Add("easetype", actionType);
        table.Add("looptype", loopType);
        table.Add("delay", delayTime);
        table.Add("oncomplete", onCompleteFunction);
        table.Add("oncompletetarget", this.gameObject);

        iTween.MoveTo(obj, table);

    }

    void RotateAction(GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0.0f, string onCompleteFunction = " ")
    {

        Hashtable table = new Hashtable();
        table.Add("z", amount);
        table.Add("time", time);
        table.Add("easetype", actionType);
        table.Add("looptype", loopType);
        table.Add("delay", delayTime);
        table.Add("oncomplete", onCompleteFunction);
        table.Add("oncompletetarget", this.gameObject);

        iTween.RotateTo(obj, table);

    }

    void ScaleAction(GameObject obj, float amount, float time, iTween.EaseType actionType, iTween.LoopType loopType, float delayTime = 0.0f, string onCompleteFunction = " ")
    {

        Hashtable table = new Hashtable();
        table.Add("scale", new Vector3(amount, amount, amount));
        table.Add("time", time);
        table.Add("easetype", actionType);
        table.Add("looptype", loopType);
        table.Add("delay", delayTime);
        table.Add("oncomplete", onCompleteFunction);
        table.Add("oncompletetarget", this.gameObject);

        iTween.ScaleTo(obj, table);

    }

    /// <summary>
    /// Lowers the overlay alpha by 0.05 every 0.05s through self-rescheduling. From alpha 1 that is
    /// about 20 calls, roughly one second, before the overlay is deactivated instead of faded
    /// further.
    /// </summary>
    void RemoveWhiteScreen() 
    {
        if(whiteScreen.color.a - 0.05f>0)
        {
            whiteScreen.color = new Color(whiteScreen.color.r, whiteScreen.color.g, whiteScreen.color.b, whiteScreen.color.a - 0.05f);
            Invoke("RemoveWhiteScreen", 0.05f);
        }
        else
        {
            whiteScreen.gameObject.SetActive(false);
        }

    }

    void StartNextScene()
    {
        NavigationManager.instance.ReplaceScene(GameScene.LEVELSELECTION);
    }

    #endregion

    #region PUBLICFUNCTIONS

    public void OnCharacterClicked(int id)
    {
        // Disables every button, so no second choice can be made during the 2s wait before
        // StartNextScene.
        for (int i = 0; i < characterButtons.transform.childCount; i++)
        {
            characterButtons.transform.GetChild(i).GetComponent<Button>().enabled = false;
        }
        SoundManager.instance.PlayButtonClickSound();
        ParticleManager.instance.ShowParticle(characterButtons.transform.GetChild(id).GetComponent<RectTransform>(), "pinkSparkle");
        // The level selection and dress-up scenes read this index; the dress-up view uses it to
        // pick which PlayerPrefs unlock key to advance.
        GameManager.instance.characterSelected = id;
        Invoke("StartNextScene", 2f);

    }

    #endregion
}
