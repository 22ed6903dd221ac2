/*
 * Fills one reward cell with an icon and a "+count" label. A positive id is looked up as an item
 * and its icon is loaded from the icons folder. Zero or a negative id is negated and cast to a
 * money type, and only the listed money kinds change the cell.
 */
using UnityEngine;

public class GoldBarResultItem : MonoBehaviour {

    public UITexture icon;
    public UILabel count;

    public int artikulId;

    public void Init(int artId, int cnt)
    {
        artikulId = artId;

        // Ids above zero name items. For example, artId 12 loads item 12's image, while artId -2
        // is cast to the MoneyType whose value is 2.
        if (artId > 0) {
            var artikul = ArtikulController.Get.GetArtikul(artId);

            Texture iconTex = Resources.Load(System.IO.Path.Combine(ImageDefinitions.PathToIcons, artikul.imagePath.Trim())) as Texture;
            // A missing texture is only logged: the null result is still assigned and the label is
            // still set.
            if(iconTex == null)
            {
                Debug.LogWarning("[GoldBarResultItem::Init] no image for artikul id = " + artId);
            }
            icon.mainTexture = iconTex;
            count.text = "+" + cnt;
        } else {
            var moneyType = (MoneyType)(-artId);
            switch(moneyType)
            {
                
                // The none type, and any money type without a case here, leaves both icon and
                // label as they were.
                case MoneyType.MONEY_TYPE_NONE:
                {
                    break;
                }
                case MoneyType.MONEY_TYPE_ESSENTIAL:
                {
                    count.text = "+" + cnt;
                        
                    Texture iconTex = Resources.Load(System.IO.Path.Combine(ImageDefinitions.PathToIcons, "icon_essential")) as Texture;
                    icon.mainTexture = iconTex;
                        
                    break;
                }
                case MoneyType.MONEY_TYPE_COINS:
                {
                    count.text = "+" + cnt;
                    icon.mainTexture = Resources.Load(System.IO.Path.Combine(ImageDefinitions.PathToIcons, "icon coins")) as Texture;
                    break;
                }
            }
        }
    }
}
