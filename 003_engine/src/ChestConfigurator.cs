/*
 * Drives one networked chest that stays hidden until its activation time, can be destroyed once
 * alive, and on death scatters its bonus items around itself. The master client broadcasts the
 * chest's data id and activation time through SyncCreateChestRPC and resends them to players who
 * join later. It alone handles the death RPC, rolling the bonus and spawning item objects before
 * destroying the chest.
 */
using System.Collections.Generic;
using System.Linq;
using engine.data;
using engine.helpers;
using engine.unity;
using UnityEngine;


public class ChestConfigurator : Photon.MonoBehaviour
{
    public GameObject chest;

    private bool _isAlive = false;
    private bool _isDead = false;
    private int _chestOnMapId;
    private int _bonusId;
    private double _timeActivate;
    /// <summary>
    /// Nine horizontal directions with a small upward lift. They serve as drop offsets and, scaled
    /// by 50, as launch velocities for dropped items.
    /// </summary>
    List<Vector3> roseOfWind = new List<Vector3>
    {
        new Vector3(0.1f, 0.1f, -0.1f),
        new Vector3(0.1f, 0.1f, 0f),
        new Vector3(0.1f, 0.1f, 0.1f),
        new Vector3(-0.1f, 0.1f, -0.1f),
        new Vector3(-0.1f, 0.1f, 0f),
        new Vector3(-0.1f, 0.1f, 0.1f),
        new Vector3(0f, 0.1f, -0.1f),
        new Vector3(0f, 0.1f, 0f),
        new Vector3(0f, 0.1f, 0.1f)

    };
    private void Awake()
    {
        Activate(false);
    }

    /// <summary>
    /// Checks every frame until the chest is visible. Awake hid it, so it appears once Utility.Time
    /// reaches the synced activation time.
    /// </summary>
    private void LateUpdate()
    {
        //activate
        if (!chest.activeSelf && _timeActivate <= Utility.Time)
            Activate(true);
    }

    public void ApplyDamage()
    {
        if (!_isAlive)
            return;

        ImDeath();
    }

    private void Activate(bool show)
    {
        chest.SetActive(show);
    }

    public void SyncCreateChest(int chestOnMapId, double timeActivate)
    {
        base.photonView.RPC("SyncCreateChestRPC", PhotonTargets.All, chestOnMapId, timeActivate);
    }

    private void ImDeath()
    {
        // Cleared locally first so that repeated hits from this client send only one death RPC.
        // Other clients can still send their own, and ImDeathRPC filters those.
        _isAlive = false;

        photonView.RPC("ImDeathRPC", PhotonTargets.MasterClient);
    }

    private void OnCreateChest()
    {
        var chestOnMapData = ((ChestOnMapStorageData)ChestOnMapStorageData.Get).GetObjectByKey(_chestOnMapId);
        if (chestOnMapData == null)
            return;

        _bonusId = chestOnMapData.bonusId;

        // A chest whose id has no storage entry stays not alive and ignores damage.
        _isAlive = true;
    }

    private void OnDeath()
    {
        int i = 0;
        roseOfWind.Shuffle();

        BonusResult bonusResult = BonusController.Get.ProcessBonus(_bonusId).Apply();
        foreach (var artikul in bonusResult.artikuls.Keys)
        {
            var pos = roseOfWind[i % 9];
            // Each full round of nine items stacks 0.1 higher. The tenth item (i = 9) reuses the
            // first shuffled direction one layer up.
            pos.y += ((int)(i / 9f)) * 0.1f;
            pos += this.transform.position;

            var bonus = BonusMapController.Get.SpawnBonusOnMap(artikul, pos);
            bonus.SyncCreateBonus(artikul);

            bonus.gameObject.GetComponent<Rigidbody>().velocity = roseOfWind[i % 9] * 50;
            i++;
        }

        PhotonNetwork.Destroy(this.gameObject);
    }

    //pun connect
    private void OnPhotonPlayerConnected(PhotonPlayer connected)
    {
        if (PhotonNetwork.isMasterClient)
        {
            base.photonView.RPC("SyncCreateChestRPC", connected, this._chestOnMapId, this._timeActivate);
        }
    }


    #region RPC

    [PunRPC]
    private void SyncCreateChestRPC(int chestOnMapId, double timeActivate)
    {
        this._timeActivate = timeActivate;
        this._chestOnMapId = chestOnMapId;
        OnCreateChest();
    }

    [PunRPC]
    private void ImDeathRPC()
    {
        // Several clients may report the same death, so this flag makes sure the bonus is rolled
        // and the chest destroyed only once.
        if (_isDead)
            return;

        _isDead = true;
        OnDeath();
    }
    #endregion
}
