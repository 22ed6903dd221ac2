using UnityEngine;

/// <summary>
/// Shows seen but not owned creatures by icon, then plain silhouettes for the rest of the total.
/// </summary>
public class ContainerToBeFound : MonoBehaviour
{
    public UIWidget container;

    public UITable Table;

    public GameObject deckItem;

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        NGUITools.SetActive(deckItem.gameObject, false);
        GameObject item;
        var mons = UserPixelmonController.Get.GetUserPixelMons();

        // Starts as total minus owned; each seen creature that is not owned gets its own card below.
        int monCnt = SettingsController.Get.PixelmonsCnt - mons.Count;
        var seenMons = UserController.Get.GetAlreadySeenPixelmons();

        for (var i = 0; i < seenMons.Count; i++)
        {
            if (!mons.Contains(seenMons[i]))
            {
                monCnt--;
                // Cards are always instantiated here and never reused, so calling Init again adds
                // more cards to the table.
                item = Instantiate(deckItem);
                item.transform.SetParent(Table.gameObject.transform);
                UIDeck.Get.AddItem(item);
                NGUITools.SetActive(item, true);
                item.GetComponent<DeckItem>().SetData(seenMons[i]);
            }
        }

        for (var i = 0; i < monCnt; i++)
        {
            item = Instantiate(deckItem);
            item.transform.SetParent(Table.gameObject.transform);
            UIDeck.Get.AddItem(item);
            NGUITools.SetActive(item, true);

            // Splits the silhouettes into three equal bands: with monCnt 9, indices 0-2 give 0,
            // 3-5 give 1, 6-8 give 2. The top index stays below 3, so it never goes past the third
            // band.
            int raritytype = (int)(i / (monCnt / 3f));
            
            item.GetComponent<DeckItem>().SetData((RarityType)raritytype);
        }

        Table.Reposition();
        // Height counts the seen-creature cards and the silhouettes: every creature not owned.
        var h = Mathf.CeilToInt((SettingsController.Get.PixelmonsCnt - mons.Count) / 3f) * deckItem.GetComponent<UIWidget>().height;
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
}
