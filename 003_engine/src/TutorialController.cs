using System.Collections.Generic;
using engine.events;
using engine.operations;
using engine.unity;
using UnityEngine;

/// <summary>
/// Plays the tutorial: the steps of a play point, in order, each a chain of operations. A step
/// plays once all steps before it are done; a finished step is stored with the user and not
/// played again. While a step waits for a tap on an object, only that tap gets through.
/// </summary>
public sealed class TutorialController
{
    #region Singletone
    private TutorialController()
    {
        ChangeSceneUnityEvent.GlobalSubscribe(OnSceneChanged, false);
    }
    private static TutorialController _instance = null;
    public static TutorialController Get
    {
        get { return _instance ?? (_instance = new TutorialController()); }
    }
    #endregion

    #region Types
    public enum PlayPoint
    {
        MAP_READY,
        MAP_UI_READY
    }

    /// <summary>
    /// The steps in the order they are played.
    /// </summary>
    public enum StepId
    {
        FIRST_LOADING_MAP,
        CAMERA_ZOOM,
        CATCH_FIRST_MON,
        ASTRAL_TWIN,
        TRAIN_MON
    }

    private static readonly Dictionary<PlayPoint, StepId[]> PointSteps = new Dictionary<PlayPoint, StepId[]>
    {
        { PlayPoint.MAP_READY, new[] { StepId.FIRST_LOADING_MAP, StepId.CAMERA_ZOOM, StepId.CATCH_FIRST_MON, StepId.ASTRAL_TWIN } },
        { PlayPoint.MAP_UI_READY, new[] { StepId.TRAIN_MON } }
    };
    #endregion

    #region Fields
    private readonly Queue<StepId> _steps = new Queue<StepId>();
    private readonly List<Operation> _operations = new List<Operation>();
    private Operation _operation;
    private StepId _stepId;
    private bool _isPlaying;
    private GameObject _clickTarget;
    #endregion

    #region Properties
    /// <summary>
    /// Some step of the tutorial is not done yet.
    /// </summary>
    public bool UseTutorial
    {
        get
        {
            foreach (StepId stepId in System.Enum.GetValues(typeof(StepId)))
                if (!IsComplete(stepId))
                    return true;
            return false;
        }
    }

    /// <summary>
    /// The deck may mark a creature to train for the training step.
    /// </summary>
    public bool IsAvailableForTrain
    {
        get { return IsReady(StepId.TRAIN_MON) && !UserController.Get.CurrentUser.tutorial.isTrainedMon; }
    }
    #endregion

    #region Public methods
    public void Play(PlayPoint point)
    {
        foreach (StepId stepId in PointSteps[point])
            if (!_steps.Contains(stepId))
                _steps.Enqueue(stepId);

        if (!_isPlaying)
            PlayNext();
    }

    /// <summary>
    /// Lets a tap through unless a step waits for a tap on another object.
    /// </summary>
    public bool FilterClick(GameObject target)
    {
        return _clickTarget == null || target == _clickTarget;
    }
    #endregion

    #region Steps
    private bool IsComplete(StepId stepId)
    {
        return UserController.Get.CurrentUser.tutorial.completeSteps.Contains(stepId.ToString());
    }

    /// <summary>
    /// Not done, and every step before it is.
    /// </summary>
    private bool IsReady(StepId stepId)
    {
        for (var before = (StepId)0; before < stepId; before++)
            if (!IsComplete(before))
                return false;
        return !IsComplete(stepId);
    }

    private void PlayNext()
    {
        while (_steps.Count > 0)
        {
            _stepId = _steps.Dequeue();
            if (!IsReady(_stepId))
                continue;

            _isPlaying = true;
            CreateStep(_stepId);
            PlayOperation();
            return;
        }
    }

    /// <summary>
    /// Runs the step's operations one after another; one done before its turn is passed over.
    /// </summary>
    private void PlayOperation()
    {
        if (_operations.Count == 0)
        {
            OnStepComplete();
            return;
        }

        _operation = _operations[0];
        _operations.RemoveAt(0);
        if (_operation.IsComplete)
        {
            PlayOperation();
            return;
        }
        _operation.Subscribe<StatusEvent>(OnOperationComplete, StatusEvent.Complete);
        _operation.Subscribe<StatusEvent>(operation => Stop(), StatusEvent.Error);
        OperationsManager.Get.AddToNewQueue(_operation);
    }

    private void OnOperationComplete(Operation operation)
    {
        if (operation == _operation)
            PlayOperation();
    }

    private void OnStepComplete()
    {
        _operation = null;
        _isPlaying = false;
        _clickTarget = null;
        UserController.Get.SaveTutorialStep(_stepId);
        PlayNext();
    }

    /// <summary>
    /// A new scene takes away what the step waits for: the step ends unsaved and is played again at
    /// its point's next call.
    /// </summary>
    private void OnSceneChanged()
    {
        if (_isPlaying)
            Stop();
    }

    private void Stop()
    {
        Operation operation = _operation;
        _operation = null;
        _operations.Clear();
        _steps.Clear();
        _isPlaying = false;
        _clickTarget = null;
        // Completing the waiting operation ends its subscriptions.
        if (operation != null && !operation.IsComplete)
            operation.Complete();
    }

    private void CreateStep(StepId stepId)
    {
        switch (stepId)
        {
            case StepId.FIRST_LOADING_MAP:
                _operations.Add(new WaitFirstLoadingMap());
                Add(() => ShowHint("tutorial.welcome", true));
                _operations.Add(new WaitTutorialViewClick());
                break;
            case StepId.CAMERA_ZOOM:
                var cameraController = MapUnitsController.Get.MyPlayer.GetComponent<PlayerCameraController>();
                Add(() => ShowHint("tutorial.zoom", false));
                _operations.Add(new WaitCameraZoom(cameraController.ZoomMinDistance));
                Add(() => TutorialView.Get.Hide());
                break;
            case StepId.CATCH_FIRST_MON:
                // The tap waited for is on the creature found, so its wait joins the step then.
                _operations.Add(new WaitMapMonsSpawned(target =>
                {
                    _clickTarget = target.gameObject;
                    TutorialView.Get.SetText("tutorial.catch", Vector2.zero).SetTarget(target.gameObject, Vector2.zero, true).Show();
                    _operations.Add(new WaitMapGamePointClick(target.gameObject));
                    Add(() => TutorialView.Get.Hide());
                }));
                break;
            case StepId.ASTRAL_TWIN:
                Add(() =>
                {
                    ShowHint("tutorial.astral_twin", false);
                    AstralTwinController.Get.StartAstralTwin();
                    UserController.Get.SaveAstralTwinUsed();
                });
                _operations.Add(new WaitOperationRemoveAstralTwin());
                Add(() => UserController.Get.SaveAstralTwinComplete());
                break;
            case StepId.TRAIN_MON:
                // The ready wait ends before its callback returns, so the pointer and the tap wait
                // join the step in the action after it.
                _operations.Add(new WaitUIComponentReady(target => _clickTarget = target));
                Add(() =>
                {
                    TutorialView.Get.SetText("tutorial.train", Vector2.zero).SetTarget(_clickTarget, Vector2.zero, false).Show();
                    _operations.Add(new WaitUIComponentClick(_clickTarget));
                    Add(() =>
                    {
                        TutorialView.Get.Hide();
                        UserController.Get.SaveTrainedMonInTutor();
                    });
                });
                break;
        }
    }

    private void Add(System.Action action)
    {
        _operations.Add(new ActionOperation(action));
    }

    private static void ShowHint(string text, bool isClickable)
    {
        TutorialView.Get.SetText(text, Vector2.zero).SetClickable(isClickable, isClickable).Show();
    }
    #endregion
}
