/*
 * Holds the current language code, turns keys into text for that language, and raises a static
 * event whenever the code actually changes. Any system language other than Russian maps to "en".
 */
using UnityEngine;

public class LocalizationManager 
{
    private static LocalizationManager _instance = null;
    public static LocalizationManager Get
    {
        get
        {
            return _instance ?? (_instance = new LocalizationManager());
        }
    }

    public static event System.Action OnChangeLanguage;

    public static string CurrentLanguage
    {
        get;
        private set;
    }

    /// <summary>
    /// CurrentLanguage starts null, so this first call always assigns a code and fires
    /// OnChangeLanguage.
    /// </summary>
    public LocalizationManager()
    {
        SetLocalizationLanguage(Application.systemLanguage);
    }

    public static string GetTranslate(string key)
    {
        // Reading Get constructs the instance on first use, which sets CurrentLanguage before the
        // lookup below. The null check itself never fails because Get always returns an instance.
        if (Get != null)
        {
            LocalizationData localizationData = LocalizationStorageData.Get.GetObjectByKey(key);

            // The key itself is returned when no entry exists, when the entry has no text for the
            // current language, or when that text is null or empty.
            if(localizationData != null && localizationData.termData.ContainsKey(CurrentLanguage))
            {
                string translate = localizationData.termData[CurrentLanguage];
                if(string.IsNullOrEmpty(translate))
                {
                    return key;
                }
                return translate;
            }
            else
            {
                return key;
            }
        }
        
        return key;
    }

    public static void SetLocalizationLanguage(SystemLanguage needLanguage)
    {
        string langStr = string.Empty;
        switch (needLanguage)
        {
            case SystemLanguage.Russian:
                langStr = "ru";
                break;
            default:
                langStr = "en";
                break;
        }

        // Setting the language that is already current raises no event, so labels are not
        // refreshed for nothing.
        if(CurrentLanguage != langStr)
        {
            CurrentLanguage = langStr;
            if(OnChangeLanguage != null)
            {
                OnChangeLanguage();
            }
        }
    }
}
