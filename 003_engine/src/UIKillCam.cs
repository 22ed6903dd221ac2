/*
 * Handles the kill cam buttons: each button shows a message-only window with the text from
 * GetReward and an OK callback. The lobby button's callback leaves the battle through the fight
 * controller's room controller, and the fight button's callback restarts the battle. Awake calls
 * Init, which does nothing.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;


    public class UIKillCam : MonoBehaviour
    {
        #region Unity methods

        private void Awake()
        {
            Init();
        }

        #endregion

        #region Private methods

        private void Init()
        { }

        private string GetReward()
        {
            return "REWARD FOR RACE NOT IMPLEMENTS!!!";
        }
        #endregion
        
        #region GUI events
        public void OnLobbyBtn()
        {
            string rewardString = GetReward();

            MessageWindow.Show(
                new MessageWindowParams(
                    rewardString,
                    string.Empty,
                    string.Empty,
                    () =>
                    {
                        // Leaving happens inside the window's callback, not when the lobby button
                        // itself is pressed.
                        FightController.Get.RoomController.LeaveBattle();
                    },
                    "OK",
                    null,
                    "CANCEL",
                    MessageWindowParams.MessageWndType.MESSAGE_ONLY_TYPE)
                );
        }
        public void OnGoToFightBtn()
        {
            string rewardString = GetReward();

            MessageWindow.Show(
                new MessageWindowParams(
                    rewardString,
                    string.Empty,
                    string.Empty,
                    () =>
                    {
                        // As with the lobby button, the restart waits for the window's callback.
                        FightController.Get.RestartBattle();
                    },
                    "OK",
                    null,
                    "CANCEL",
                    MessageWindowParams.MessageWndType.MESSAGE_ONLY_TYPE)
                );
        }
        #endregion


    }
