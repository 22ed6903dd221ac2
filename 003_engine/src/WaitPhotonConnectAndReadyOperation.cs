/*
 * Waits until PhotonConnectController reports it is connected and ready. It completes at once if
 * already ready, fails at once if Photon is disconnecting or disconnected, and otherwise waits for
 * one OnJoinedLobby event and decides from the ready state at that moment.
 */
using engine.operations;
using engine.unity;


public sealed class WaitPhotonConnectAndReadyOperation : Operation 
{
    protected override void Execute()
    {
        if (MonoSingleton<PhotonConnectController>.Get.IsConnectedAndReady)
        {
            Complete();
            return;
        }

        if (PhotonNetwork.connectionStateDetailed == PeerState.Disconnecting ||
            PhotonNetwork.connectionStateDetailed == PeerState.Disconnected)
        {
            Error();
            return;
        }

        PhotonConnectController.Subscribe(PhotonConnectController.EventType.OnJoinedLobby, OnPhotonJoinedLobby);
    }

    private void OnPhotonJoinedLobby()
    {
        // The handler unsubscribes first, so only the first lobby join after Execute is handled.
        PhotonConnectController.Unsubscribe(PhotonConnectController.EventType.OnJoinedLobby, OnPhotonJoinedLobby);

        if (MonoSingleton<PhotonConnectController>.Get.IsConnectedAndReady)
            Complete();
        else
            Error();
    }
}
