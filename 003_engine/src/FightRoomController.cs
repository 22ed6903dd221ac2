/*
 * Ties a fight to the current network room and reacts to connection loss. Init records the room
 * name and subscribes to both disconnect events, and Release undoes both. Either disconnect event
 * shows a message window, closes the fight room and opens the map screen. LeaveBattle instead
 * closes the room and leaves the map screen to the left-room handler.
 */
using System;
using engine.events;
using engine.unity;

public class FightRoomController
{

		public FightRoomController()
		{
		}

		public string PhotonCurrentRoomName { get; private set; }

		public void Init()
		{
				// Init expects to be called while in a room, since it reads PhotonNetwork.room
				// directly.
				PhotonCurrentRoomName = PhotonNetwork.room.name;
				Subscribe();
		}

		public void Release()
		{
				Unsubscribe();
				PhotonCurrentRoomName = string.Empty;
		}

		public void LeaveBattle()
		{
				// The handler is registered before CloseRoom runs, so it is already in place when
				// the room is left.
				PhotonConnectController.Subscribe(PhotonConnectController.EventType.OnLeftRoom, OnPhotonLeftRoom);
				FightController.Get.CloseRoom();
		}

		private void Subscribe()
		{
				PhotonConnectController.Subscribe(PhotonConnectController.EventType.OnPhotonDisconnected, OnPhotonNeedReconnect);
				PhotonConnectController.Subscribe(PhotonConnectController.EventType.OnPhotonDisconnectedNeedReconnect, OnPhotonNeedReconnect);
		}

		private void Unsubscribe()
		{
				PhotonConnectController.Unsubscribe(PhotonConnectController.EventType.OnPhotonDisconnected, OnPhotonNeedReconnect);
				PhotonConnectController.Unsubscribe(PhotonConnectController.EventType.OnPhotonDisconnectedNeedReconnect, OnPhotonNeedReconnect);
		}

		private void OnPhotonNeedReconnect()
		{
				MessageWindow.Show(new MessageWindowParams(
						"Прерван коннект - выходим в лобби",
						string.Empty,
						string.Empty,
						null,
						"Ok",
						null,
						"CANCEL",
						MessageWindowParams.MessageWndType.MESSAGE_ONLY_TYPE
						, UnityEngine.KeyCode.None, 
						WindowController.GameEvent.IN_FIGHT));
				FightController.Get.CloseRoom();
				MapScreen.Get.Show();
		}

		private void OnPhotonLeftRoom()
		{
				// One-shot handler: it removes itself, so a later exit from some other room does
				// not reopen the map through this path.
				PhotonConnectController.Unsubscribe(PhotonConnectController.EventType.OnLeftRoom, OnPhotonLeftRoom);
				MapScreen.Get.Show();
		}
}
