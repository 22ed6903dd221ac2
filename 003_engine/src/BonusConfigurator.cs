using UnityEngine;

/// <summary>
/// A bonus lying on a fight map, scattered from a dead chest; every client learns which item it is.
/// </summary>
public class BonusConfigurator : Photon.MonoBehaviour
{
    public int artikulId;

    public void SyncCreateBonus(int artikulId)
    {
        photonView.RPC("SyncCreateBonusRPC", PhotonTargets.All, artikulId);
    }

    [PunRPC]
    private void SyncCreateBonusRPC(int artikulId)
    {
        this.artikulId = artikulId;
    }
}
