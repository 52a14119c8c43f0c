/*
 * Serializable groups of main menu Button references, one set for when no game is in progress and
 * one with Continue and New Game for an ongoing game.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class NoGameInProgressMainMenuButtons
{
    public Button StartBtn;
    public Button LoadBtn;
    public Button GalleryBtn;
    public Button SettingsBtn;
    public Button ExitBtn;
}

[System.Serializable]
public class GameInProgressMainMenuButtons
{
    public Button ContinueBtn;
    public Button NewGameBtn;
    public Button LoadBtn;
    public Button GalleryBtn;
    public Button SettingsBtn;
    public Button ExitBtn;
}
