/*
 * Runs a step-by-step baby care and dress-up scene by chaining iTween moves, timed Invoke
 * callbacks and UI click, drag and collision handlers. The splash button slides the mask in. The
 * mask collision brings the nebulizer, whose button fills a progress bar tick by tick. When the
 * bar is full the tray arrives for the injection steps: drag, filling from the medicine, click,
 * then contact with the baby. After that comes cloth rubbing, then a clothes grid and a nipple
 * grid, and finally a return to level selection. Each step enables the components the next step
 * needs (ApplicatorListener, colliders, buttons), so the handlers must fire in that order. The
 * progress bar image is reused by the nebulizer and cloth steps.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BabyDressUpView : MonoBehaviour
{

    /// <summary>
    /// Marker transforms whose world x/y positions are the targets that MoveAction slides the
    /// matching objects to and from.
    /// </summary>
    public RectTransform maskStartPoint;
    public RectTransform maskEndPoint;
    public RectTransform maskFixPoint;
    public RectTransform nebulizerStartPoint;
    public RectTransform nebulizerEndPoint;
    public RectTransform progressBarStartPoint;
    public RectTransform progressBarEndPoint;
    public RectTransform trayStartPoint;
    public RectTransform trayEndPoint;
    public RectTransform injectionMedicineStartPoint;
    public RectTransform injectionMedicineEndPoint;
    public RectTransform injectionStartPoint;
    public RectTransform injectionEndPoint;
    public RectTransform injectionEndPoint2;
    public RectTransform injectionInnerBodyEndPoint1;
    public RectTransform injectionInnerBodyEndPoint2;
    public RectTransform clothStartPoint;
    public RectTransform gridStartPoint;
    public RectTransform gridEndPoint;

    /// <summary>
    /// Lip sprites swapped into lips to show mood: sad after the injection, simple while rubbing,
    /// smile when a step completes.
    /// </summary>
    public Sprite lipsSad;
    public Sprite lipsSimple;
    public Sprite lipsSmile;

    public Image dust;
    public Image dirtyCloth;
    public Image lips;

    public Image progressBarFillAmount;

    public GameObject splashScreen;
    public GameObject grids;
    public GameObject nebulizer;
    public GameObject nebulizerButton;
    public GameObject mask;
    public GameObject tray;
    public GameObject injection;
    public GameObject injectionMedicine;
    public GameObject baby;
    public GameObject cloth;
    public GameObject clothBaby;
    public GameObject nipple;
    public GameObject clothNextButton;
    public GameObject nippleNextButton;
    public GameObject indicator;
    public GameObject progressBar;

    // Use this for initialization
    void Start()
    {

        // Records this scene in GameManager as soon as the view starts.
        GameManager.instance.currentScene = GameUtils.BABY_DRESSUP_SCENE;
        Invoke("SetViewContents", 0.1f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Stops the crying and rubbing loops and restores background music, so scene sounds do not
    /// carry over once this view is disabled.
    /// </summary>
    void OnDisable()
    {

        SoundManager.instance.StopCurrentSound();
        SoundManager.instance.PlayBackgroundMusic();
        SoundManager.instance.PlayBabyCryLoop(false);
        SoundManager.instance.PlayRubbingLoop(false);

    }

    #region PRIVATEFUNCTIONS

    void SetViewContents()
    {

    }

    /// <summary>
    /// Moves obj to the world x/y of location; z is not passed, and the completion callback is
    /// looked up by name on this GameObject, so onCompleteFunction must name a method of this
    /// component.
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

    /// <summary>
    /// Rotates to an absolute z angle in degrees (RotateTo), not by an offset, e.g. amount 90 ends
    /// at z = 90 whatever the start.
    /// </summary>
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

    /// <summary>
    /// Scales obj uniformly on all three axes to amount.
    /// </summary>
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

    void MoveProgressBarIn()
    {
        // Resets the fill before sliding in, so the nebulizer step always starts from an empty
        // bar.
        progressBarFillAmount.fillAmount = 0;
        MoveAction(progressBar, progressBarEndPoint, 0.3f, iTween.EaseType.easeInOutBack, iTween.LoopType.none);
    }

    void MoveProgressBarOut()
    {
        MoveAction(progressBar, progressBarStartPoint, 0.5f, iTween.EaseType.easeInOutBack, iTween.LoopType.none, 0.2f);
    }

    /// <summary>
    /// Called by InvokeRepeating every 0.05s, starting 0.25s after the nebulizer button. Each tick
    /// adds 0.0125, so from 0 it takes about 80 ticks (roughly four seconds) before the sum would
    /// reach 1 and the completion branch runs.
    /// </summary>
    void SetProgressBar()
    {
        if (progressBarFillAmount.fillAmount + 0.0125f < 1)
        {
            progressBarFillAmount.fillAmount += 0.0125f;

        }
        else
        {
            SoundManager.instance.PlaySparkleSound();
            ParticleManager.instance.ShowParticle(clothBaby.GetComponent<RectTransform>(), "sparkle");
            progressBarFillAmount.fillAmount = 1;
            SoundManager.instance.PlayBabyCryLoop(false);
            SoundManager.instance.PlayBabySmileMusic();
            // Ends the repetition, so the completion branch runs only once.
            CancelInvoke("SetProgressBar");
            MoveProgressBarOut();
            // Hides the mask's first child, which OnNebulizerButtonClicked had scaled to 0.7.
            mask.transform.GetChild(0).localScale = Vector3.zero;
            MoveAction(mask, maskStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 0.2f);
            // The pump child is on an endless ping-pong rotation from RotatePump; it has to be
            // stopped explicitly before the nebulizer moves away.
            iTween.Stop(nebulizer.transform.GetChild(1).gameObject);
            MoveAction(nebulizer, nebulizerStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 0.2f);
            lips.sprite = lipsSmile;
            lips.SetNativeSize();

            SoundManager.instance.StopCurrentSound();

            // Brings the tray in after a 1s delay, which opens the injection phase.
            MoveAction(tray, trayEndPoint, 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 1f);

        }
    }

    /// <summary>
    /// Used as the mask's slide-in completion callback, so the mask only becomes draggable after it
    /// has arrived.
    /// </summary>
    void EnableMaskApplicator()
    {
        mask.GetComponent<ApplicatorListener>().enabled = true;
    }

    /// <summary>
    /// Scheduled 1s after the mask collision; until then the nebulizer button does not respond.
    /// </summary>
    void SetNebulizerButton()
    {
        nebulizerButton.GetComponent<ActionManager>().enabled = true;
    }

    /// <summary>
    /// Swings the nebulizer's second child between its rotation and x = 60 every 0.5s,
    /// indefinitely, until SetProgressBar stops it.
    /// </summary>
    void RotatePump()
    {
        Hashtable table = new Hashtable();
        table.Add("x", 60f);
        table.Add("time", 0.5f);
        table.Add("easetype", iTween.EaseType.linear);
        table.Add("looptype", iTween.LoopType.pingPong);
        iTween.RotateTo(nebulizer.transform.GetChild(1).gameObject, table);
    }

    /// <summary>
    /// Repeats every 0.07s, lowering the medicine image fill by 0.017 while the result stays above
    /// 0.4. From a fill of 1 that is 35 steps down to 0.405; the 36th would give 0.388, so it stops
    /// instead.
    /// </summary>
    void ReduceInjectionMedicine()
    {
        if (injectionMedicine.GetComponent<Image>().fillAmount - 0.017f > 0.4f)
        {
            injectionMedicine.GetComponent<Image>().fillAmount -= 0.017f;
        }
        else
        {
            CancelInvoke("ReduceInjectionMedicine");
            // Shows the hint and enables the baby's collider, which lets the syringe-to-baby
            // collision handler fire next.
            indicator.SetActive(true);
            baby.GetComponent<BoxCollider2D>().enabled = true;
            // DisableMedicine runs once the medicine has slid away.
            MoveAction(injectionMedicine, injectionMedicineStartPoint, 0.2f, iTween.EaseType.easeInBack, iTween.LoopType.none, 0.2f, "DisableMedicine");
        }
    }

    /// <summary>
    /// Removes the medicine and makes the syringe draggable again, so it can be taken to the baby.
    /// </summary>
    void DisableMedicine()
    {
        injectionMedicine.SetActive(false);
        injection.GetComponent<ApplicatorListener>().enabled = true;
    }

    /// <summary>
    /// Completion callback of the tray's exit after the injection. It swaps the tray's first child
    /// for its second and clears the bar for the rubbing step, then slides the tray back.
    /// </summary>
    void SetCottonInTray()
    {
        tray.transform.GetChild(0).gameObject.SetActive(false);
        tray.transform.GetChild(1).gameObject.SetActive(true);
        progressBarFillAmount.fillAmount = 0;
        MoveAction(tray, trayEndPoint, 0.5f, iTween.EaseType.linear, iTween.LoopType.none, 0.5f);
    }

    /// <summary>
    /// Completion callback of the tray's exit after cleaning; it brings the first grid (clothes) in
    /// after 1s.
    /// </summary>
    void MoveClothesGrid()
    {
        MoveAction(grids.transform.GetChild(0).gameObject, gridEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 1f);
    }

    void ReplaceScene()
    {
        NavigationManager.instance.ReplaceScene(GameScene.LEVELSELECTION);
    }

    #endregion

    #region PUBLICFUNCTIONS

    public void OnNextButtonSplashScreenClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        SoundManager.instance.PlayDressUpMusic();
        SoundManager.instance.PlayBabyCryLoop(true);
        splashScreen.SetActive(false);
        // The 1s delay plus 0.5s move finish before EnableMaskApplicator makes the mask draggable.
        MoveAction(mask, maskEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 1f, "EnableMaskApplicator");
    }

    public void OnEnterCollisionOfMask()
    {
        // Snaps the mask to its fixed pose on the baby, whatever point the drag reached.
        mask.transform.position = maskFixPoint.transform.position;
        MoveAction(nebulizer, nebulizerEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none, 1f);
        Invoke("SetNebulizerButton", 1f);
    }

    public void OnNebulizerButtonClicked()
    {
        SoundManager.instance.PlayNebulizerMusic();
        SoundManager.instance.PlayButtonClickSound();
        MoveProgressBarIn();
        // Disabling the button prevents a second InvokeRepeating, which would double the fill
        // speed.
        nebulizerButton.GetComponent<Button>().enabled = false;
        iTween.Stop(nebulizerButton);
        ScaleAction(mask.transform.GetChild(0).gameObject, 0.7f, 1f, iTween.EaseType.linear, iTween.LoopType.none, 0.2f);
        Invoke("RotatePump", 0.1f);
        // Starts the progress ticks described at SetProgressBar.
        InvokeRepeating("SetProgressBar", 0.25f, 0.05f);
    }

    public void OnBeginDragOfInjection()
    {
        // Turns the syringe upside down (z = 180) while it is dragged, and slides the medicine
        // into reach.
        injection.transform.eulerAngles = new Vector3(0, 0, 180);
        MoveAction(injectionMedicine, injectionMedicineEndPoint, 0.5f, iTween.EaseType.easeOutBack, iTween.LoopType.none);
    }

    public void OnCollisionOfInjectionWithMedicine()
    {
        // Snaps the syringe onto the medicine and enables its Button, so a click can start the
        // filling.
        injection.transform.position = injectionEndPoint.transform.position;
        injection.GetComponent<Button>().enabled = true;
    }

    public void OnInjectionClicked()
    {
        SoundManager.instance.PlayInjectionMusic();
        injection.GetComponent<Button>().enabled = false;
        // The inner body moves over 1.8s, which roughly matches the medicine draining in
        // ReduceInjectionMedicine (35 ticks × 0.07s after a 0.2s delay, about 2.65s).
        MoveAction(injection.transform.GetChild(1).gameObject, injectionInnerBodyEndPoint1, 1.8f, iTween.EaseType.linear, iTween.LoopType.none, 0.2f);
        // The button is disabled just above, so only one repetition is started.
        InvokeRepeating("ReduceInjectionMedicine", 0.2f, 0.07f);
    }

    /// <summary>
    /// Times the rest of the injection from this call. The plunger moves from 1s to 2.5s. At 3s the
    /// syringe returns and rotates to z = 90. At 3.6s the tray leaves and then calls
    /// SetCottonInTray.
    /// </summary>
    public void OnCollisionOfInjectionWithBaby()
    {
        SoundManager.instance.PlayInjectionMusic();
        SoundManager.instance.PlayBabyCryLoop(true);
        SoundManager.instance.PlaySparkleSound();
        ParticleManager.instance.ShowParticle(clothBaby.GetComponent<RectTransform>(), "sparkle");
        indicator.SetActive(false);
        lips.sprite = lipsSad;
        lips.SetNativeSize();
        injection.transform.position = injectionEndPoint2.transform.position;
        MoveAction(injection.transform.GetChild(1).gameObject, injectionInnerBodyEndPoint2, 1.5f, iTween.EaseType.linear, iTween.LoopType.none,1f);
        MoveAction(injection, injectionStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none, 3f);
        RotateAction(injection, 90f, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 3f);
        MoveAction(tray, trayStartPoint, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 3.6f,"SetCottonInTray");
    }

    public void OnBeginDragOfClothWithDirt()
    {
        // Shows the bar without resetting it; SetCottonInTray has already set it to 0.
        MoveAction(progressBar, progressBarEndPoint, 0.3f, iTween.EaseType.easeInOutBack, iTween.LoopType.none);
    }

    /// <summary>
    /// Each call moves dust alpha down by 0.0035, cloth alpha up by 0.0035 and the bar up by
    /// 0.0035. From dust alpha 1 this takes about 285 calls (leaving 0.0025); the next call
    /// completes the step, snapping dust to 0, the cloth to 1 and the bar to 1.
    /// </summary>
    public void OnCollsionClothWithDirt()
    {
        // Crying stops on the first contact, whichever branch follows.
        SoundManager.instance.PlayBabyCryLoop(false);

        if (dust.color.a - 0.0035f > 0)
        {
            SoundManager.instance.PlayRubbingLoop(true);
            lips.sprite = lipsSimple;
            lips.SetNativeSize();
            progressBarFillAmount.fillAmount += 0.0035f;
            dust.color = new Color(dust.color.r, dust.color.g, dust.color.b, dust.color.a - 0.0035f);
            dirtyCloth.color = new Color(dirtyCloth.color.r, dirtyCloth.color.g, dirtyCloth.color.b, dirtyCloth.color.a + 0.0035f);


        }
        else
        {
            SoundManager.instance.PlayRubbingLoop(false);
            SoundManager.instance.PlayBabySmileMusic();
            SoundManager.instance.PlaySparkleSound();
            ParticleManager.instance.ShowParticle(clothBaby.GetComponent<RectTransform>(), "sparkle");
            lips.sprite = lipsSmile;
            lips.SetNativeSize();
            // Turning off dragging and the collider stops further calls into this handler after
            // completion.
            cloth.GetComponent<ApplicatorListener>().enabled = false;
            cloth.GetComponent<BoxCollider2D>().enabled = false;
            progressBarFillAmount.fillAmount = 1;
            dust.color = new Color(dust.color.r, dust.color.g, dust.color.b, 0);
            dirtyCloth.color = new Color(dirtyCloth.color.r, dirtyCloth.color.g, dirtyCloth.color.b, 1);
            MoveProgressBarOut();
            MoveAction(cloth, clothStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none,0.1f);
            // MoveClothesGrid runs when the tray has left.
            MoveAction(tray, trayStartPoint, 0.3f, iTween.EaseType.linear, iTween.LoopType.none, 0.5f, "MoveClothesGrid");
            

        }

    }

    public void OnEndDragOfCloth()
    {
        SoundManager.instance.PlayRubbingLoop(false);
    }

    /// <summary>
    /// id indexes babyClothesDataList. The chosen item's in-game image name is loaded from
    /// Resources onto clothBaby, which then replaces the plain baby object.
    /// </summary>
    public void ClothSelected(int id)
    {
        ParticleManager.instance.ShowParticle(clothBaby.GetComponent<RectTransform>(), "sparkle");
        SoundManager.instance.PlaySparkleSound();
        clothNextButton.SetActive(true);
        // The as-cast yields null for an entry that is not a BaseItem, and the next line would
        // then fail calling getInGameImageName.
        GameManager.instance.selectedCloth = GameManager.instance.babyClothesDataList[id] as BaseItem;
        clothBaby.GetComponent<Image>().sprite = Resources.Load<Sprite>(GameManager.instance.selectedCloth.getInGameImageName());
        clothBaby.GetComponent<Image>().SetNativeSize();
        clothBaby.SetActive(true);
        baby.SetActive(false);
    }

    public void NippleSelected(int id)
    {
        SoundManager.instance.PlaySparkleSound();
        ParticleManager.instance.ShowParticle(clothBaby.GetComponent<RectTransform>(), "sparkle");
        nippleNextButton.SetActive(true);
        GameManager.instance.selectedNipple = GameManager.instance.babyNipplesDataList[id] as BaseItem;
        nipple.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(GameManager.instance.selectedNipple.getInGameImageName());
        nipple.gameObject.GetComponent<Image>().SetNativeSize();
        nipple.SetActive(true);

        // Advances the selected character's unlocked-level count only when it is exactly 5, e.g. 5
        // becomes 6 while 6 or 3 stay the same; characters other than 0–2 are left untouched.
        switch (GameManager.instance.characterSelected)
        {
            case 0:
                if (PlayerPrefs.GetInt("UnlockedLevelsCharacter1") == 5)
                {
                    PlayerPrefs.SetInt("UnlockedLevelsCharacter1", 6);
                }
                break;
            case 1:
                if (PlayerPrefs.GetInt("UnlockedLevelsCharacter2") == 5)
                {
                    PlayerPrefs.SetInt("UnlockedLevelsCharacter2", 6);
                }
                break;
            case 2:
                if (PlayerPrefs.GetInt("UnlockedLevelsCharacter3") == 5)
                {
                    PlayerPrefs.SetInt("UnlockedLevelsCharacter3", 6);
                }
                break;
        }

    }

    /// <summary>
    /// Slides the clothes grid out and, 0.5s later, the nipple grid in to the same end point.
    /// </summary>
    public void OnClothNextButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        clothNextButton.SetActive(false);
        MoveAction(grids.transform.GetChild(0).gameObject, gridStartPoint, 0.3f, iTween.EaseType.easeInBack, iTween.LoopType.none);
        MoveAction(grids.transform.GetChild(1).gameObject, gridEndPoint, 0.5f, iTween.EaseType.easeInOutBack, iTween.LoopType.none, 0.5f);
    }

    public void OnNippleNextButtonClicked()
    {
        nippleNextButton.SetActive(false);
        SoundManager.instance.PlayButtonClickSound();
        MoveAction(grids.transform.GetChild(1).gameObject, gridStartPoint, 0.3f, iTween.EaseType.linear, iTween.LoopType.none);
        // The 1s delay lets the grid exit before the scene is replaced.
        Invoke("ReplaceScene", 1f);
    }
    #endregion
}
