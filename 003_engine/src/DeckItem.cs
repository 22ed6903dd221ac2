using System;
using System.IO;
using UnityEngine;
using UnityEngine.Experimental.Director;

/// <summary>
/// One creature card: a known creature with training, info and move menu, or an unknown silhouette.
/// </summary>
public class DeckItem : MonoBehaviour
{
    public UIWidget realMon;

    public UILabel title;

    public UILabel count;
    public UIWidget trainingWidget;
    public UILabel trainingCount;

    public UITexture icon;

    public UITexture element;

    public UILabel rarityLvl;
    public UISprite rarityIcon;
    public UIButton infoBtn;

    public UIWidget uncnownMon;
    public UISprite q_rarity;
    public UITexture rndSilhouette;

    public static Color RarityCommon = new Color(0.85f, 0.92f, 1f);
    public static Color RarityRare = new Color(1f, 0.52f, 0);
    public static Color RarityEpic = new Color(0.81f, 0.47f, 1f);

    public UIWidget menu;
    public UIWidget menuBkg;
    public UIWidget upBtn;
    public UIWidget downBtn;
    public UIButton moveBtn;
    public UIButton trainingBtn;
    public UIButton monInfoBtn;
    public Animator drozhAnimation;
    public UILabel cputalityLabel;
    public UISprite cputalityArrow;
    public UISprite cputalityIcon;

    private PixelMonData _monData;

    public PixelMonData MonData
    {
        get { return _monData; }
    }

    private Action<PixelMonData> _okBtnCallback;

    private bool _dontMove;

    void Awake()
    {
        // Every card refreshes after any training success, since the shown counts and level may
        // change.
        UserPixelmonController.Subscribe(UserPixelmonController.EventType.TRAINING_SUCCESS, OnTrainingSuccess);
    }

    private void OnDestroy()
    {
        UserPixelmonController.Unsubscribe(UserPixelmonController.EventType.TRAINING_SUCCESS, OnTrainingSuccess);
    }

    private void OnTrainingSuccess(UserPixelmonController.EventData obj)
    {
        Init();
    }

    /// <summary>
    /// okBtnCallback set means the card is used to pick a fighter; dontMove hides the move button
    /// for battle team cards.
    /// </summary>
    public void SetData(PixelMonData monData, Action<PixelMonData> okBtnCallback, bool dontMove = false)
    {
        _dontMove = dontMove;
        if (realMon != null)
        {
            realMon.gameObject.SetActive(true);
        }

        if (uncnownMon != null)
        {
            uncnownMon.gameObject.SetActive(false);
        }
        _okBtnCallback = okBtnCallback;
        _monData = monData;
        Init();
    }

    public UIWidget newWidget; 

    public void SetData(RarityType raritytype)
    {
        if (realMon != null)
        {
            realMon.gameObject.SetActive(false);
        }

        if (uncnownMon != null)
        {
            uncnownMon.gameObject.SetActive(true);
        }

        q_rarity.spriteName = string.Format("q_{0}", raritytype.ToString());

        // Random.Range with ints excludes the max, so the index stays in range; an empty cache
        // would throw.
        var index = UnityEngine.Random.Range(0, TextureCacheHolder.Get.texturesCache.Count);
    
        rndSilhouette.mainTexture = TextureCacheHolder.Get.texturesCache[index];
    }

    internal void SetData(PixelMonData pixelMonData)
    {
        if (realMon != null)
        {
            realMon.gameObject.SetActive(false);
        }

        if (uncnownMon != null)
        {
            uncnownMon.gameObject.SetActive(true);
        }

        q_rarity.gameObject.SetActive(false);
        rndSilhouette.mainTexture = Resources.Load(pixelMonData.iconName) as Texture;
    }

    public void SetCpToCmp(int cp)
    {
        // The arrow shows this card's combat power against cp: down when lower, up when higher,
        // none when equal.
        var pixelmonLevel = UserPixelmonController.Get.GetCurrentLevelPixelmon(_monData.id);
        if(pixelmonLevel.combatPower == cp)
        {
            cputalityArrow.gameObject.SetActive(false);
            cputalityIcon.transform.localPosition = new Vector3(-33, cputalityIcon.transform.localPosition.y);
        }
        else
        {
            cputalityArrow.spriteName = pixelmonLevel.combatPower < cp ? "deck_cp_arrow_down" : "deck_cp_arrow_up";
            cputalityArrow.gameObject.SetActive(true);
            cputalityIcon.transform.localPosition = new Vector3(-8, cputalityIcon.transform.localPosition.y);
        }
    }

    public void RemoveCpToCmp()
    {
        if (cputalityArrow != null)
        {
            cputalityArrow.gameObject.SetActive(false);
            cputalityIcon.transform.localPosition = new Vector3(-33, cputalityIcon.transform.localPosition.y);
        }
    }

    /// <summary>
    /// Инициализация, данных о монстре в окне боя.
    /// активность кнопок и прочего.
    /// </summary>
    void Init()
    {
        SetDrozhActive(false);
        // Silhouette cards have no creature data; SetDrozhActive still runs first to reset the
        // shake.
        if (_monData == null) return; 
        var pixelmonLevel = UserPixelmonController.Get.GetCurrentLevelPixelmon(_monData.id);
        // The same ready rule as the sort and the tutorial check; keep them together.
        var isAvailableForTrain = UserArtikulController.Get.GetUserArtikulCount(_monData.id) >= pixelmonLevel.monCount && pixelmonLevel.monCount > 0;
        title.text = LocalizationManager.GetTranslate(_monData.title);
        UILabel labelForColor;
        if (isAvailableForTrain)
        {
            labelForColor = trainingCount;
            trainingCount.gameObject.SetActive(true);
            trainingWidget.gameObject.SetActive(true);
            count.gameObject.SetActive(false);
        }
        else
        {
            labelForColor = count;
            trainingCount.gameObject.SetActive(false);
            trainingWidget.gameObject.SetActive(false);
            count.gameObject.SetActive(true);
        }
        labelForColor.color = isAvailableForTrain ? new Color(1, 1, 1) : new Color(1f, 0.77f, 0.28f);
        labelForColor.GetComponent<AnimatedColor>().color = isAvailableForTrain ? new Color(1, 1, 1) : new Color(1f, 0.77f, 0.28f);

		// With no training cost only the owned count is shown, as "x5" rather than "x5/0".
		if (pixelmonLevel.monCount > 0)
			labelForColor.text = string.Format("x{0}/{1}", UserArtikulController.Get.GetUserArtikulCount(_monData.id), pixelmonLevel.monCount);
		else 
		{
			labelForColor.text = string.Format("x{0}", UserArtikulController.Get.GetUserArtikulCount(_monData.id));
        }

        bool isAvailableForFirstTime = UserController.Get.GetUserMoney(MoneyType.MONEY_TYPE_ESSENTIAL) >= pixelmonLevel.essentialCount;

        icon.mainTexture = Resources.Load(_monData.iconName) as Texture;
        element.mainTexture = Resources.Load(Path.Combine(ImageDefinitions.PathToElements, ArtikulController.Get.GetPixelmonElementTypeByID(_monData.id).ToString())) as Texture;
        SetRarity(_monData.rarityType);
        if (infoBtn != null)
        {
            infoBtn.gameObject.SetActive(_okBtnCallback != null);
        }

        cputalityLabel.text = pixelmonLevel.combatPower.ToString();
        if (newWidget != null)
        {
            var userArtikul = UserArtikulController.Get.GetUserArtikulByArtikulId(_monData.id);
            NGUITools.SetActive(newWidget.gameObject, userArtikul.isNew);
        }
        ResetHP();
    }

    /// <summary>
    /// Возвращает покемонов в обычный стули, с актуальной информацией.
    /// </summary>
    void ResetHP()
    {
        if (menu != null)
        {
            menu.gameObject.SetActive(false);
            var userArtikul = UserArtikulController.Get.GetUserArtikulByArtikulId(_monData.id);
            var pixelmonLevel = UserPixelmonController.Get.GetCurrentLevelPixelmon(_monData.id);
            moveBtn.gameObject.SetActive(false);
            /// кнопка "улучшить".
            trainingBtn.gameObject.SetActive(false); 
            /// кнопка "информация".
            monInfoBtn.gameObject.SetActive(false);
            icon.color = Color.white;
            // HP of zero or below greys the icon.
            if (UserPixelmonController.Get.GetSavedPixelmonHP(_monData.id) <= 0)
            {
                monInfoBtn.gameObject.SetActive(true);
                var newColor = Color.black;
                newColor.a = 0.6f;
                icon.color = newColor;
            }
            else if (pixelmonLevel.hp > UserPixelmonController.Get.GetSavedPixelmonHP(_monData.id))
            {
                moveBtn.gameObject.SetActive(true);
            }
            else if (pixelmonLevel.monCount > 0 && userArtikul.amount >= pixelmonLevel.monCount)
            {
                moveBtn.gameObject.SetActive(true);
                trainingBtn.gameObject.SetActive(true);
                NGUITools.SetActive(count.gameObject, false);
                NGUITools.SetActive(trainingWidget.gameObject, true);
            }
            else
            {
                moveBtn.gameObject.SetActive(true);
                monInfoBtn.gameObject.SetActive(true);
                NGUITools.SetActive(count.gameObject, true);
                NGUITools.SetActive(trainingWidget.gameObject, false);
            }

            // Without the move button the menu shrinks and the other buttons take the upper slot.
            if(_dontMove)
            {
                moveBtn.gameObject.SetActive(false);
                menuBkg.height = 135;
                monInfoBtn.transform.position = upBtn.transform.position;
                trainingBtn.transform.position = upBtn.transform.position;
            }
            else
            {
                menuBkg.height = 230;
                monInfoBtn.transform.position = downBtn.transform.position;
                trainingBtn.transform.position = downBtn.transform.position;
            }
        }
    }

    public void ShowMenu()
    {
        // Other menus close only when this one is opening, so a second tap just closes this one.
        if (!menu.gameObject.activeSelf)
        {
            UIDeck.Get.CloseMonMenus();
        }
        menu.gameObject.SetActive(!menu.gameObject.activeSelf);
        UIDeck.Get.ScrollTo(realMon.gameObject.transform);
    }

    public void SetDrozhActive(bool isActive)
    {
        if(drozhAnimation == null)
        {
            return;
        }

        // Rotation is reset before start or stop so a stopped shake does not leave the card
        // tilted.
        realMon.transform.rotation = Quaternion.Euler(Vector3.zero);
        drozhAnimation.enabled = isActive;
        if (isActive)
        {
            drozhAnimation.Play("DrozhAnim");
        }
        else
        {
            drozhAnimation.Stop();
        }
    }

    public void OnMonClick()
    {
        if (_monData == null)
        {
            return;
        }

        // While a move is pending, a tap swaps this creature with the one being moved instead of
        // opening the menu.
        if(UIDeck.Get != null && UIDeck.Get.moveItem != null && UIDeck.Get.moveItem.gameObject.activeSelf)
        {
            UIDeck.Get.ReplacePixelmon(_monData, UIDeck.Get.moveItem.MonData);
            UIDeck.Get.CancelMove();
        }
        else if (_okBtnCallback != null)
        {
            // Creatures already in the exception list, or with HP of zero or less, cannot be
            // picked; a message is shown instead.
            var chooseWindowParams = ChoosePixelmonWindow.Get.ShowParams as ChoosePixelmonWindowParams;

            foreach (var fightData in chooseWindowParams.exceptionList)
            {
                if (_monData.id == fightData.pixelMon.id)
                {
                    MessageWindow.Show(new MessageWindowParams(LocalizationManager.GetTranslate("ui.choose_wnd.selected.info"), LocalizationManager.GetTranslate("ui.choose_wnd.selected.title"), string.Empty, null, "OK", null, "CANCEL", MessageWindowParams.MessageWndType.MESSAGE_ONLY_TYPE));
                    return;
                }
            }

            if (UserPixelmonController.Get.GetSavedPixelmonHP(_monData.id) <= 0)
            {
                MessageWindow.Show(new MessageWindowParams(LocalizationManager.GetTranslate("ui.choose_wnd.no_lives.info"), LocalizationManager.GetTranslate("ui.choose_wnd.no_lives.title"), string.Empty, null, "OK", null, "CANCEL", MessageWindowParams.MessageWndType.MESSAGE_ONLY_TYPE));
                return;
            }

            _okBtnCallback(_monData);
            ChoosePixelmonWindow.Get.Hide();
        }
        else
        {
            ShowMenu();
            var artikul = UserArtikulController.Get.GetUserArtikulByArtikulId(_monData.id);
            // The first tap on the menu clears the new mark; the sort order changes only on the
            // next Init.
            if(artikul != null && artikul.isNew)
            {
                UserArtikulController.Get.SetArtikulNotNew(_monData.id);
                if (newWidget != null)
                {
                    NGUITools.SetActive(newWidget.gameObject, false);
                }
            }
        }
    }

    public void OnInfo()
    {
        var parameters = new PokemonInfoWindowParams();
        parameters.id = _monData.id;
        parameters.canUpgrade = true;
        parameters.levelData = null;
        PokemonInfoWindow.Show(parameters);
    }

    public void OnFightInfo()
    {
        var parameters = new PokemonInfoWindowParams();
        parameters.id = _monData.id;
        parameters.canUpgrade = false;
        parameters.levelData = null;
        PokemonInfoWindow.Show(parameters);
    }

    public void OnMoveClick()
    {
        if(UIDeck.Get != null)
        {
            UIDeck.Get.CloseMonMenus();
            UIDeck.Get.SetMoveItem(_monData);
        }
    }

    /// <summary>
    /// Вид рамки монстра. + LVL.
    /// </summary>
    /// <param name="raritytype">Raritytype.</param>
    void SetRarity(RarityType raritytype) 
    {
        var level = UserPixelmonController.Get.GetCurrentLevelPixelmon(_monData.id).level;
        rarityLvl.text = level.ToString();
        switch (raritytype)
        {
            case RarityType.COMMON:
                rarityIcon.spriteName = "LVLcube_common";
                break;
            case RarityType.RARE:
                rarityIcon.spriteName = "LVLcube_rare";
                break;
            case RarityType.EPIC:
                rarityIcon.spriteName = "LVLcube_epic";
                break;
        }
    }
}
