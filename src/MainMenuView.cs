using UnityEngine;

/// <summary>
/// Main menu screen. The play button opens character selection.
/// </summary>
public class MainMenuView : MonoBehaviour
{

    #region PUBLICFUNCTIONS

    public void OnPlayButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        NavigationManager.instance.ReplaceScene(GameScene.CHARACTERSELECTION);
    }

    #endregion
}
