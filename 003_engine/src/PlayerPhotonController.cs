/*
 * Network relay for a player object. The public methods send RPCs by method name, and each RPC
 * handler raises a C# event locally on every receiving client. It also maintains a room-wide
 * connection counter and caches whether this client owns the photon view.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using engine.helpers;

public class PlayerPhotonController : Photon.MonoBehaviour
{
    [PunRPC]
    private void InitNPCDataRPC(int npcID)
    {
        if(OnInitNPCData == null)
        {
            return;
        }

        OnInitNPCData(npcID);
    }
    [PunRPC]
    private void ImDeadRPC()
    {
        if(OnImDead == null)
        {
            return;
        }

        OnImDead();
    }


    public event System.Action OnImDead;
    public event System.Action<int> OnInitNPCData;

    private PlayerComponents _PlayerComponents;
    private PlayerComponents PlayerComponents
    {
        get
        {
            if(_PlayerComponents == null)
            {
                _PlayerComponents = this.GetComponent<PlayerComponents>();
            }

            return _PlayerComponents;
        }
    }

    public bool IsMine
    {
        get;
        private set;
    }

    private void Awake()
    {
        // Reuses the master-switch handler to set IsMine once at startup; it is refreshed each
        // time the master client changes.
        OnMasterClientSwitched(null);
    }


    public void InitNPCData(int npcId)
    {
        // The string must match the [PunRPC] method name exactly, or no client runs the handler.
        this.photonView.RPC("InitNPCDataRPC", PhotonTargets.All, npcId);
    }
    public void ImDead()
    {
        this.photonView.RPC("ImDeadRPC", PhotonTargets.All);
    }
    public void AddChest(int chestOnMapId, Vector3 newPos, int ownerId)
    {
        // Sent only to the master client, with the chest id, position and owner id as arguments.
        this.photonView.RPC("AddChestRPC", PhotonTargets.MasterClient, chestOnMapId, newPos, ownerId);
    }

    private void OnPhotonPlayerConnected(PhotonPlayer connected)
    {
        this.PlayerComponents.playerStateController.DispatchNewPhotonPlayerConnected();


        // Every player object gets this callback. The three checks limit the increment to the
        // master client's own player object, so each new connection is counted once.
        if(PhotonNetwork.isMasterClient && this.PlayerComponents.playerPhoton.photonView.isMine && this.PlayerComponents.MapUnitsRegistrator.IsPlayer)
        {
            // Reads the current count with int.TryParse, using 0 as the default.
            var maxConnectedPlayers = PhotonNetwork.room.customProperties.GetCustomProperties<int>("MaxConnectedPlayer", int.TryParse, 0);
            maxConnectedPlayers++;

            var setProp = new Hashtable();
            setProp.Add("MaxConnectedPlayer", maxConnectedPlayers);
            // Writes the incremented value back so all clients in the room see the new count.
            PhotonNetwork.room.SetCustomProperties(setProp, null, false);
        };
    }
    private void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        this.IsMine = this.photonView.isMine;
    }

}
