/*
 * Holds shared string constants: scene names and drag or mini-game mode labels that views compare
 * or store as the current scene. The constants are only literals and carry no behaviour of their
 * own.
 */
using System.Xml.Serialization;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;

public static class GameUtils
{
    public const string MARKER_MODE_FIRSTDRAG = "FirstDrag";
    public const string MARKER_MODE_SECONDDRAG = "SecondDrag";
    public const string MOMMY_CARE_SCENE = "MommyCare";
    public const string MOMMY_CHECKUP_SCENE = "MommyCheckUp";
    public const string BABY_DRESSUP_SCENE = "BabyDressUp";
    public const string BABY_CARE_SCENE = "BabyCare";       
    public const string SURGERY_SCENE = "Surgery";
    /// <summary>
    /// WireMatchMiniGameView.Start assigns this value to GameManager.instance.currentScene.
    /// </summary>
    public const string WIRESCENE_MODE = "WireScene";
    public const string HITITSCENE_MODE = "HitItScene";
    public const string FINDPATHSCENE_MODE = "FindPathScene";
    
}
