/*
 * Shows and hides an on-screen joystick with a forward or backward tween, driven by presses on its
 * touch area. On enable it plays forward and then hides itself after two seconds. A press hides
 * the joystick object at once and, unless player input is blocked, shows it again after 0.1 s,
 * which also cancels the two-second auto-hide. A release before that delay cancels the re-show. A
 * later release plays the hide animation, but only if no auto-hide is pending. Each stored
 * sequence field is set back to null when its sequence completes or is killed, so a null field
 * means nothing is pending.
 */
using DG.Tweening;
using engine.unity;
using UnityEngine;

public class UIJoystickController : MonoBehaviour
{
    public UIJoystick uiJoystick;
    
    public Transform joistickLeftPosition;
    public Transform joistickRightPosition;

    private UIPlayTween _tweenAnimation;
    private Sequence _startPauseDisableJoystick;
    private Sequence _delayProcessJoystick;
    private PlayerControlController _playerController;

    private void Awake()
    {
        _tweenAnimation = GetComponent<UIPlayTween>();
        // Needs the player unit to exist when this component awakes; the controller is read once
        // and later checked for blocked input.
        _playerController = MapUnitsController.Get.MyPlayer.GetComponent<PlayerComponents>().playerControlController;
    }

    private void OnEnable()
    {
        uiJoystick.touchArea.onPressDown += TapDown;
        uiJoystick.touchArea.onPressUp += TapUp;
        
        PlayAnimation(true);
        _startPauseDisableJoystick = DOTween.Sequence().AppendInterval(2).OnComplete(() =>
        {
            PlayAnimation(false);
            _startPauseDisableJoystick = null;
        });
    }
    
    private void OnDisable()
    {
        uiJoystick.touchArea.onPressDown -= TapDown;
        uiJoystick.touchArea.onPressUp -= TapUp;
        
        // The pending hide is dropped; OnEnable starts a new one.
        if (_startPauseDisableJoystick != null)
        {
            _startPauseDisableJoystick.Kill();
            _startPauseDisableJoystick = null;
        }
        PlayAnimation(false);
    }

    public bool CheckMousePositionInJoystickArea(Vector3 position)
    {
        // An inactive joystick, for example during the 0.1 s press delay, never counts as a hit.
        if (!uiJoystick.gameObject.activeSelf) return false;
        return uiJoystick.touchArea.InArea(Input.mousePosition);
    }
    
    public void PlayAnimation(bool isForward, bool isNeedResetAuthHide = false)
    {
        // Lets callers stop a running auto-hide, so it cannot later play the hide animation over
        // their own request.
        if (isNeedResetAuthHide)
        {
            if (_startPauseDisableJoystick != null && _startPauseDisableJoystick.IsPlaying())
            {
                _startPauseDisableJoystick.Kill();
                _startPauseDisableJoystick = null;
            }
        }
        
        if (_tweenAnimation == null) return;
        _tweenAnimation.Play(isForward);
    }

    private void TapDown(Vector2 pos)
    {
        uiJoystick.gameObject.SetActive(false);
        if (_playerController.SharedData.isInputBlockProcess) return;
        
        _delayProcessJoystick = DOTween.Sequence().AppendInterval(0.1f).OnComplete(() =>
        {
            _delayProcessJoystick = null;
            uiJoystick.gameObject.SetActive(true);
            if (_startPauseDisableJoystick != null && _startPauseDisableJoystick.IsPlaying())
            {
                _startPauseDisableJoystick.Kill();
                _startPauseDisableJoystick = null;
            }
            PlayAnimation(true);
        });
    }
    
    private void TapUp()
    {
        if (_delayProcessJoystick != null && _delayProcessJoystick.IsPlaying())
        {
            _delayProcessJoystick.Kill();
            _delayProcessJoystick = null;
            return;
        }
        
        // While the auto-hide timer is still counting, hiding is left to it.
        if (_startPauseDisableJoystick != null) return;
        PlayAnimation(false);
    }
}
