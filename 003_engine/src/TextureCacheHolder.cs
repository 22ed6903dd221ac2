using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The creature pictures loaded once, used as random silhouettes for the creatures still to find.
/// </summary>
public class TextureCacheHolder
{
    #region Singletone
    private static TextureCacheHolder _instance = null;
    public static TextureCacheHolder Get
    {
        get { return _instance ?? (_instance = new TextureCacheHolder()); }
    }
    #endregion

    public List<Texture> texturesCache = new List<Texture>();

    private TextureCacheHolder()
    {
        foreach (var artikul in ArtikulController.Get.GetArtikuls(ArtikulType.PIXELMON))
        {
            var monData = ArtikulController.Get.GetPixelMonDataByArtikulId(artikul.id);
            var texture = monData == null ? null : Resources.Load<Texture>(monData.iconName);
            if (texture != null)
                texturesCache.Add(texture);
        }
    }
}
