/*
 * Applies the language chosen in the inspector when OnClick is invoked; every language except
 * Russian becomes "en".
 */
using engine.data;
using UnityEngine;

public class SwitchLocalizationLanguage : MonoBehaviour
{
    public SystemLanguage switchLang;

    private void OnClick()
    {
        LocalizationManager.SetLocalizationLanguage(this.switchLang);
    }

}
