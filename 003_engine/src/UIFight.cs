/*
 * Fight screen UI: on wake it always shows the mobile input container and hides the PC one, and
 * its buttons leave the battle or open the settings window.
 */
using engine.unity;
using engine.controllers;
using UnityEngine;

public class UIFight : MonoBehaviour
{
    public GameObject PCInputContainer;
    public GameObject MobileInputContainer;

    void Awake()
    {
        InitControlType();
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    //===============================================
    private void InitControlType()
    {
        NGUITools.SetActive(PCInputContainer, false);
        NGUITools.SetActive(MobileInputContainer, true);
    }

    public void OnToLobbyBtn()
    {
        // Leaves through the room controller of the running fight.
        FightController.Get.RoomController.LeaveBattle();
    }

    public void OnCompleteBtn()
    {
    }

    public void OnControlBtn()
    {
        SettingsWindow.Show();
    }
    //===============================================
}
