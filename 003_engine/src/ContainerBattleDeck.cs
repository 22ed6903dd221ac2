using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the battle team: up to three creatures with saved HP above zero, saved deck first, then
/// other owned creatures, and writes the result back as the saved deck.
/// </summary>
public class ContainerBattleDeck : MonoBehaviour
{
    public UIWidget container;

    public UITable Table;

    public GameObject deckItem;
    public UISprite icon;

    private List<DeckItem> listItems = new List<DeckItem>();

    void Awake()
    {
        Init();
        UserController.Subscribe(UserController.EventType.USER_PIXELMONS_DECK_CHANGED, OnDeckChanged);
    }

    private void OnDestroy()
    {
        UserController.Unsubscribe(UserController.EventType.USER_PIXELMONS_DECK_CHANGED, OnDeckChanged);
    }

    private void OnDeckChanged(UserController.EventData obj)
    {
        Init();
    }

    public void Init()
    {
        NGUITools.SetActive(deckItem.gameObject, false);
        GameObject item;

        List<PixelMonData> mons = new List<PixelMonData>();
        List<PixelMonData> monsBattleReady = new List<PixelMonData>();

        // Saved deck members come first so the team keeps its order; members with zero or less HP
        // are dropped here.
        mons = UserController.Get.GetSavedPixelmonDeck();
        foreach (PixelMonData monData in mons)
        {
            if (UserPixelmonController.Get.GetSavedPixelmonHP(monData.id) > 0)
            {
                monsBattleReady.Add(monData);
            }
        }
        mons.Clear();
        // Fills empty team slots from the rest of the collection; Contains skips creatures already
        // taken from the saved deck.
        mons = UserPixelmonController.Get.GetUserPixelMons();
        foreach (PixelMonData monData in mons)
        {
            if (UserPixelmonController.Get.GetSavedPixelmonHP(monData.id) > 0 && !monsBattleReady.Contains(monData))
            {
                monsBattleReady.Add(monData);
            }
        }
        mons.Clear();
        mons.AddRange(monsBattleReady);

        var deckMons = new List<PixelMonData>();
        // GetRange with Min keeps this valid for fewer than three creatures, including zero.
        deckMons.AddRange(mons.GetRange(0, Mathf.Min(mons.Count, 3)));

        // listItems is rebuilt on every call; UIDeck.monItems takes each card once.
        listItems.Clear();

        for (var i = 0; i < deckMons.Count; i++)
        {
            // Table children are reused by index; a new card is created only when the index has
            // run past the existing children. Extra children left from an earlier, larger team
            // are hidden after the loop.
            if (Table.gameObject.transform.childCount == i)
            {
                item = Instantiate(deckItem);
                item.transform.SetParent(Table.gameObject.transform);
                UIDeck.Get.AddItem(item);
            }
            else
            {
                item = Table.gameObject.transform.GetChild(i).gameObject;
            }
            NGUITools.SetActive(item, true);
            var monData = deckMons[i];
            var monItem = item.GetComponent<DeckItem>();
            monItem.SetData(monData, null, true);
            if (!UIDeck.monItems.Contains(monItem)) UIDeck.monItems.Add(monItem);

            listItems.Add(monItem);

            // для туториала
            if(UIDeck.firstTrainItem == null && TutorialController.Get.IsAvailableForTrain)
            {
                var currentPixelmonLevel = UserPixelmonController.Get.GetCurrentLevelPixelmon(monData.id);
                if (UserArtikulController.Get.GetUserArtikulCount(monData.id) >= currentPixelmonLevel.monCount && currentPixelmonLevel.monCount > 0)
                {
                    UIDeck.firstTrainItem = monItem;
                    monItem.realMon.gameObject.AddComponent<TutorialUIComponent>();
                }
            }
        }

        for (var i = deckMons.Count; i < Table.gameObject.transform.childCount; i++)
        {
            NGUITools.SetActive(Table.gameObject.transform.GetChild(i).gameObject, false);
        }

        List<int> pixelmonsId = new List<int>();
        for (var i = 0; i < deckMons.Count; i++)
        {
            pixelmonsId.Add(deckMons[i].id);
        }

        // Persists the rebuilt team, so a creature that fell to zero HP is dropped from the saved
        // deck too.
        UserController.Get.SavePixelmonDeck(pixelmonsId, false);

        if (CustomContentController.Get.useCustomCube)
        {
            icon.spriteName = "ico_bteam_custom";
        }
        else
        {
            icon.spriteName = "ico_bteam";
        }
        Table.Reposition();
        // Three cards per row: two creatures give CeilToInt(0.67) = 1 row, so the height is one
        // card plus 150.
        var h = Mathf.CeilToInt(deckMons.Count / 3f) * deckItem.GetComponent<UIWidget>().height;
        container.height = h + 150;
        Table.transform.localPosition = new Vector3(-540, -150, 0);
    }

    void OnClick()
    {
        if (UIDeck.Get != null)
        {
            UIDeck.Get.CloseMonMenus();
        }
    }

    /// <summary>
    /// Shakes every team card while a swap is being picked; with a creature given, each card shows
    /// how its combat power compares.
    /// </summary>
    public void SetDrozhActive(bool isActive, PixelMonData pixelmonToSwitch = null)
    {
        PixelmonLevelData pixelmonToSwitchLevelData = null;
        if(pixelmonToSwitch != null)
        {
            pixelmonToSwitchLevelData = UserPixelmonController.Get.GetCurrentLevelPixelmon(pixelmonToSwitch.id);
        }
        for (int i = 0; i < listItems.Count; i++)
        {
            listItems[i].SetDrozhActive(isActive);
            if(isActive && pixelmonToSwitchLevelData != null)
            {
                listItems[i].SetCpToCmp(pixelmonToSwitchLevelData.combatPower);
            }
            else
            {
                listItems[i].RemoveCpToCmp();
            }
        }
    }
}
