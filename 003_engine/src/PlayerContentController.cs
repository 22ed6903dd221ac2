/*
 * Dresses the player model in the active user skin and manages a reusable astral double.
 * OnUserSlotSet loads the skin texture from the normal or the astral folder, chosen by a flag, and
 * applies it to the model. Creating or hiding the double flips that flag and reapplies the skin.
 * The skin is applied once at Start and again on every skin-change event.
 */
using UnityEngine;
using System;
using System.IO;

using engine.helpers;
using UnityEngine.UI;

public class PlayerContentController : MonoBehaviour
{
    private const string _keySpeed = "SpeedRun";

    public Transform PixelMan;
    public Transform PixelManHat;
    public Animator PlayerAnimator;

    private PlayerComponents _playerComponents;

    private bool _isAstralSkinsTexture;


    public Transform AtsralDouble { get; private set; }
    public PlayerAtsralDoubleContentController AtsralDoubleContentController { get; private set; }


    private PlayerComponents PlayerComponents
    {
        get
        {
            if (_playerComponents == null)
            {
                _playerComponents = GetComponent<PlayerComponents>();
            }
            return _playerComponents;
        }
    }

    void Start ()
    {
        // The current skin is applied before subscribing, so the model is dressed without waiting
        // for a change event.
        OnUserSlotSet(null);
        UserController.Subscribe<UserController.EventType>(UserController.EventType.USER_SKIN_CHANGED, OnUserSlotSet);
    }

    void OnDestroy()
    {
        UserController.Unsubscribe<UserController.EventType>(UserController.EventType.USER_SKIN_CHANGED, OnUserSlotSet);
    }


    public void SetSpeedRunMoving(float value)
    {
        PlayerAnimator.SetFloat(_keySpeed, value);
    }

    private void OnUserSlotSet(UserController.EventData data)
    {
        var skin = UserController.Get.GetActiveSkin();
        // With no skin, or no texture at the path, the method returns early and the previous
        // texture and hat state stay as they are.
        if (skin == null)
        {
            return;
        }

        var pathToSkin = _isAstralSkinsTexture ? ImageDefinitions.PathToSkinsAtsralDouble : ImageDefinitions.PathToSkins;
        var skinTexture = Resources.Load<Texture>(Path.Combine(pathToSkin, skin.skinName));

        if (skinTexture == null)
        {
            return;
        }

        // The hat shows only when both the skin's flag and the global hide-cap setting allow it.
        // The texture goes onto PixelMan even in astral mode.
        PixelManHat.gameObject.SetActive(skin.useHat && !CustomContentController.Get.hideCap);
        Utility.SetTextureRecursive(PixelMan, skinTexture);
    }

    #region AtsralDouble
    public void CreateAtsralDoube()
    {
        // The double is built from the prefab once and reused; later calls only move it to the
        // player and show it.
        if (AtsralDouble == null)
        {
            var prefab = Resources.Load<GameObject>(Path.Combine(PrefabDefinitions.PathToPlayer, "PlayerAtsralDoubleOnMap"));
            AtsralDouble = Instantiate(prefab).transform;
            AtsralDoubleContentController = AtsralDouble.GetComponent<PlayerAtsralDoubleContentController>();
        }

        AtsralDouble.position = PlayerComponents.playerControlController.CachedTransform.position;
        AtsralDouble.rotation = PlayerComponents.playerControlController.CachedTransform.rotation;
        AtsralDouble.gameObject.SetActive(true);
        _isAstralSkinsTexture     = true;
        OnUserSlotSet(null);
    }

	public void DestroyAtsralDouble()
    {
        if (AtsralDouble == null)
        {
            return;
        }

        // Besides being hidden, the double is moved far from the play area.
        AtsralDouble.position = new Vector3(-1000.0f, -1000.0f, -1000.0f);
        AtsralDouble.gameObject.SetActive(false);
        _isAstralSkinsTexture     = false;
        OnUserSlotSet(null);
    }
    #endregion
}
