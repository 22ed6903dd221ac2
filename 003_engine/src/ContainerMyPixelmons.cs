using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists owned creatures that are not in the saved deck, sorted by PixelmonSort, and shows the
/// caught count.
/// </summary>
public class ContainerMyPixelmons : MonoBehaviour
{
    public UIWidget container;

    public UITable Table;

    public GameObject deckItem;

    public UILabel caughtCount;

    public UISprite icon;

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
        // Call this after the battle team is saved, since deck members are left out by Contains
        // against the saved deck.
        var mons = UserPixelmonController.Get.GetUserPixelMons();
        var deckMons = UserController.Get.GetSavedPixelmonDeck();

        List<PixelMonData> normalMons = new List<PixelMonData>();
        for (var i = 0; i < mons.Count; i++)
        {
            if (deckMons.Contains(mons[i])) continue;

            normalMons.Add(mons[i]);
        }

        // List.Sort is not stable, so cards that tie on all keys may swap places between
        // refreshes.
        normalMons.Sort(PixelmonSort);

        for (var i = 0; i < normalMons.Count; i++)
        {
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
            var monData = normalMons[i];
            var monItem = item.GetComponent<DeckItem>();
            monItem.SetData(monData, null, false);
            if (!UIDeck.monItems.Contains(monItem)) UIDeck.monItems.Add(monItem);

            // для туториала
            if (UIDeck.firstTrainItem == null && TutorialController.Get.IsAvailableForTrain)
            {
                var currentPixelmonLevel = UserPixelmonController.Get.GetCurrentLevelPixelmon(monData.id);
                if (UserArtikulController.Get.GetUserArtikulCount(monData.id) >= currentPixelmonLevel.monCount && currentPixelmonLevel.monCount > 0)
                {
                    UIDeck.firstTrainItem = monItem;
                    monItem.realMon.gameObject.AddComponent<TutorialUIComponent>();
                }
            }
        }

        // Children left from an earlier, longer list are hidden.
        for (var i = normalMons.Count; i < Table.gameObject.transform.childCount; i++)
        {
            NGUITools.SetActive(Table.gameObject.transform.GetChild(i).gameObject, false);
        }

        if (CustomContentController.Get.useCustomCube)
        {
            icon.spriteName = "ico_mymons_custom";
        }
        else
        {
            icon.spriteName = "ico_mymons";
        }
        // Caught count counts the deck and non-deck lists together: 2 deck plus 5 others against a
        // total of 40 gives "7/40".
        caughtCount.text = string.Format(LocalizationManager.GetTranslate("ui.deck.my_deck_mons_caught"), normalMons.Count + deckMons.Count + "/" + SettingsController.Get.PixelmonsCnt);
        Table.Reposition();
        // Rows of three: 7 cards give CeilToInt(2.33) = 3 rows times the card height, plus 230 for
        // the header.
        var h = Mathf.CeilToInt(normalMons.Count / 3f) * deckItem.GetComponent<UIWidget>().height;
        container.height = h + 230;
        Table.transform.localPosition = new Vector3(-540, -230, 0);
    }

    /// <summary>
    /// Order: creatures ready to train first, then new ones, then higher combat power first.
    /// </summary>
    private int PixelmonSort(PixelMonData a, PixelMonData b)
    {
        var aArt = UserArtikulController.Get.GetUserArtikulByArtikulId(a.id);
        var bArt = UserArtikulController.Get.GetUserArtikulByArtikulId(b.id);

        var aPixelmonLevel = UserPixelmonController.Get.GetCurrentLevelPixelmon(a.id);
        // Ready means the owned count covers the training cost; monCount 0 never counts as ready.
        var aMonCountUnderArtikul = aArt.amount >= aPixelmonLevel.monCount && aPixelmonLevel.monCount > 0;
        var bPixelmonLevel = UserPixelmonController.Get.GetCurrentLevelPixelmon(b.id);
        var bMonCountUnderArtikul = bArt.amount >= bPixelmonLevel.monCount && bPixelmonLevel.monCount > 0;

        if(aMonCountUnderArtikul != bMonCountUnderArtikul)
        {
            if(bMonCountUnderArtikul)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        if (aArt.isNew != bArt.isNew)
        {
            if (bArt.isNew)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

       // Arguments reversed so higher combat power sorts first.
       return bPixelmonLevel.combatPower.CompareTo(aPixelmonLevel.combatPower);
    }

    void OnClick()
    {
        if (UIDeck.Get != null)
        {
            UIDeck.Get.CloseMonMenus();
        }
    }
}
