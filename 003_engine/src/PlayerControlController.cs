/*
 * Runs the list of process objects that make up a player's behaviour and forwards Unity's
 * lifecycle to them. Awake picks the list by player kind and inits each process with one shared
 * ProcessSharedData. Start, LateUpdate and OnDestroy then call Start, Update and Destroy on each
 * process, and OnDestroy also releases the shared data. Processes can be added or removed by type
 * while running; the astral double consumable is switched this way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using engine.controllers.movement;
using engine.events;
using PhotonPlayer = engine.controllers.movement.PhotonPlayer;

public class PlayerControlController : MonoBehaviour
{
    public PlayerComponents playerComponents;
    public Transform CachedTransform { get; private set; }

    public float compassHeading;
    public bool autoRotate = true;

	private ProcessSharedData _sharedData;
	public ProcessSharedData SharedData
	{
		get { return _sharedData; }
	}

    private List<BaseProcess> _currentProcessLogic = new List<BaseProcess>();

    /// <summary>
    /// The field initializers create new process instances for each controller. Only the local
    /// player starts with processes; the enemy and bot lists begin empty.
    /// </summary>
    private List<BaseProcess> _MyPlayerProcessLogic = new List<BaseProcess>
    {
        new BlockInputProcess(),
        new CameraInputProcess(),
        new MovingOnMapProcess(),
		new PlayerTouchesMapProcess(),
        new GPSInputProcess(),
        new PlayerAnimationProcess(),
		new CompassInputProcess()
    };

    private List<BaseProcess> _EnemyPlayerProcessLogic = new List<BaseProcess>();

    private List<BaseProcess> _BotPlayerProcessLogic = new List<BaseProcess>();

    private void Awake()
    {
        CachedTransform   	= transform;
        playerComponents  	= GetComponent<PlayerComponents>();
		_sharedData       	= new ProcessSharedData(this);
        FillProcessLogic();
        InitProcessLogic();
    }

    void Start()
	{
        StartProcessLogic();
	}

    void LateUpdate()
	{
        UpdateProcessLogic();
	}

    void OnDestroy()
    {
        DestroyProcessLogic();
    }

    public void SetActiveConsumableAtsralDouble(bool isActive)
    {
        if (isActive)
        {
            AddProcessByType(typeof(AtsralDoubleConsumableProcess));
            return;
        }

        RemoveProcessByType(typeof(AtsralDoubleConsumableProcess));
    }

    public bool IsRegisterProcessByType(Type processType)
    {
        BaseProcess resultProcess = null;
        return IsRegisterProcessByType(processType, ref resultProcess);
    }

    private bool IsRegisterProcessByType(Type processType, ref BaseProcess resultProcess)
    {
        // Matches the exact runtime type, not subclasses. SingleOrDefault throws if two processes
        // of the type are registered, which AddProcessByType avoids for the processes it adds.
        var appropriateProcess = _currentProcessLogic.SingleOrDefault(process => process.GetType() == processType);
        if (appropriateProcess != null)
        {
            resultProcess = appropriateProcess;
        }

        return appropriateProcess != null;
    }

    private void AddProcessByType(Type processType)
    {
        BaseProcess resultProcess = null;
        if (IsRegisterProcessByType(processType, ref resultProcess))
        {
            return;
        }

        // The type needs a public parameterless constructor. The new process gets Init with the
        // shared data but no Start call.
        resultProcess = Activator.CreateInstance(processType) as BaseProcess;
        resultProcess.Init(SharedData);
        _currentProcessLogic.Add(resultProcess);
    }

    private void RemoveProcessByType(Type processType)
    {
        BaseProcess resultProcess = null;
        if (!IsRegisterProcessByType(processType, ref resultProcess))
        {
            return;
        }

        // Destroy runs before removal, so the process cleans up while it is still registered.
        resultProcess.Destroy();
        _currentProcessLogic.Remove(resultProcess);
    }

    #region ProcessLogic
    private void FillProcessLogic()
    {
        // A player unit owned locally, or any player unit when not in a Photon room, gets the
        // local list. Other player units get the enemy list, and non-player units get the bot
        // list.
        if (playerComponents.MapUnitsRegistrator.IsPlayer)
        {
            if (PhotonNetwork.room == null || playerComponents.playerPhoton.photonView.isMine)
            {
                // The list is assigned, not copied, so later adds and removes change the chosen
                // list itself.
                _currentProcessLogic = _MyPlayerProcessLogic;
                _sharedData.typePlayer = ProcessSharedData.TypePlayer.My;
            }
            else
            {
                _currentProcessLogic = _EnemyPlayerProcessLogic;
                _sharedData.typePlayer = ProcessSharedData.TypePlayer.Enemy;
            }
            return;
        }
        _currentProcessLogic = _BotPlayerProcessLogic;
        _sharedData.typePlayer = ProcessSharedData.TypePlayer.Bot;
    }

    private List<BaseProcess> _currentProcessLogicTemp = new List<BaseProcess>();

    private void InitProcessLogic()
    {
		// The loop iterates a snapshot, so a process that adds or removes processes during the
		// call does not disturb it. The other lifecycle methods do the same.
		_currentProcessLogicTemp.Clear();
		_currentProcessLogicTemp.AddRange(_currentProcessLogic);
		
        for (int i = 0; i < _currentProcessLogicTemp.Count; i++)
        {
			var item = _currentProcessLogicTemp[i];
			item.Init(_sharedData);
        }
    }

    private void StartProcessLogic()
    {
        _currentProcessLogicTemp.Clear();
		_currentProcessLogicTemp.AddRange(_currentProcessLogic);
		
        for (int i = 0; i < _currentProcessLogicTemp.Count; i++)
        {
			var item = _currentProcessLogicTemp[i];
			item.Start();
        }
    }

    private void UpdateProcessLogic()
    {
        if (_currentProcessLogic == null)
        {
            return;
        }

		_currentProcessLogicTemp.Clear();
		_currentProcessLogicTemp.AddRange(_currentProcessLogic);

        for (int i = 0; i < _currentProcessLogicTemp.Count; i++)
        {
			var item = _currentProcessLogicTemp[i];
            item.Update();
        }
    }

    private void DestroyProcessLogic()
    {
        _currentProcessLogicTemp.Clear();

        if (_currentProcessLogic != null)
        {
			_currentProcessLogicTemp.AddRange(_currentProcessLogic);
        }
		
        for (int i = 0; i < _currentProcessLogicTemp.Count; i++)
        {
			var item = _currentProcessLogicTemp[i];
            item.Destroy();
        }
        // Release runs only after every process has been destroyed.
        SharedData.Release();
    }
    #endregion
}
