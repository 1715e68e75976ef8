/*
 * Cycles the localization manager's current language every three seconds, with the first switch
 * three seconds after Start.
 */
using UnityEngine;

namespace I2.Loc
{
    public class ToggleLanguage : MonoBehaviour
    {
        void Start()
        {
            Invoke("test", 3);
        }

        void test()
        {
            var languages = LocalizationManager.GetAllLanguages();
            var lang_index = languages.IndexOf(LocalizationManager.CurrentLanguage);
            // An unknown current language restarts at index 0; otherwise the index wraps, so with
            // 3 languages index 2 goes to 0.
            if (lang_index < 0) lang_index = 0;
            else lang_index = (lang_index + 1) % languages.Count;
            LocalizationManager.CurrentLanguage = languages[lang_index];

            Invoke("test", 3);
        }
    }
}
