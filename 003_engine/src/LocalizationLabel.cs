/*
 * Keeps a UILabel's text equal to the translation of localizeKey. The text is set once on Start
 * and again whenever LocalizationManager raises OnChangeLanguage.
 */
using UnityEngine;

public class LocalizationLabel : MonoBehaviour
{
    public string localizeKey;
    private UILabel _label;

    // Use this for initialization
    void Start ()
    {
        this._label = gameObject.GetComponent<UILabel>();
        this.UpdateText();

        LocalizationManager.OnChangeLanguage += this.UpdateText;
    }

    void OnDestroy()
    {
        // Unsubscribing here stops the static event from calling into a destroyed label.
        LocalizationManager.OnChangeLanguage -= this.UpdateText;
    }

    private void UpdateText()
    {
        if(this._label != null)
        {
            this._label.text = LocalizationManager.GetTranslate(this.localizeKey);
        }
    }
}
