/*
 * Gives the player's scripts one place to reach the sibling components on the same GameObject.
 * Each getter looks its component up with GetComponent on first use and caches the result. While a
 * component is missing, the getter returns null and looks again on every access.
 */
using UnityEngine;

public class PlayerComponents : MonoBehaviour
{
	public GameObject tapPoint;

	private PlayerStateController 		_playerStateController;
	private PlayerPhotonController 		_playerPhoton;
    private PlayerControlController 	_playerControlController;
    private MapUnitsRegistrator         _MapUnitsRegistrator;
    private PlayerCameraController      _playerCameraController;
    private PlayerContentController 	_animatorController;

    public PlayerCameraController PlayerCameraController
    {
        get
        {
            if (_playerCameraController == null)
            {
                _playerCameraController = GetComponent<PlayerCameraController>();
            }
            return _playerCameraController;
        }
    }

    public PlayerStateController playerStateController
    {
        get
        {
            if (_playerStateController == null)
            {
                _playerStateController = GetComponent<PlayerStateController>();
            }
            return _playerStateController;
        }
    }

    public PlayerPhotonController playerPhoton
    {
        get
        {
            if (_playerPhoton == null)
            {
                _playerPhoton = GetComponent<PlayerPhotonController>();
            }
            return _playerPhoton;
        }
    }

    public PlayerContentController AnimatorController
    {
        get
        {
            if (_animatorController == null)
            {
                _animatorController = GetComponent<PlayerContentController>();
            }
            return _animatorController;
        }

        // Lets other code replace the cached controller; setting null makes the next read look it
        // up again.
        set { _animatorController = value; }
   }

    public PlayerControlController playerControlController
	{
		get
		{
            if (_playerControlController == null)
            {
                _playerControlController = GetComponent<PlayerControlController>();
            }
            return _playerControlController;
		}
	}

    public MapUnitsRegistrator MapUnitsRegistrator
    {
        get
        {
            if (_MapUnitsRegistrator == null)
            {
                _MapUnitsRegistrator = GetComponent<MapUnitsRegistrator>();
            }
            return _MapUnitsRegistrator;
        }
    }
}
