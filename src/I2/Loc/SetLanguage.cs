/*
 * Two UI components that change LocalizationManager.CurrentLanguage. SetLanguage switches to its
 * _Language only when the manager has that language. SetLanguageDropdown fills a Dropdown with all
 * languages when enabled and selects the current one. It then sets the language from the text of
 * whichever option the user picks.
 */
using System;
using System.Collections.Generic;

namespace I2.Loc
{
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Events;

	[AddComponentMenu("I2/Localization/SetLanguage Button")]
	public class SetLanguage : MonoBehaviour 
	{
        public string _Language;
        void OnClick()
        {
            ApplyLanguage();
        }

        public void ApplyLanguage()
        {
            if (LocalizationManager.HasLanguage(_Language))
                LocalizationManager.CurrentLanguage = _Language;
        }
	}

	[AddComponentMenu("I2/Localization/SetLanguage Dropdown")]
    public class SetLanguageDropdown : MonoBehaviour
    {
        void OnEnable()
        {
            Dropdown dropdown = GetComponent<Dropdown>();
            if (dropdown == null)
                return;

            string currLanguage = LocalizationManager.CurrentLanguage;

            // Loads the sources if none are present, so the language list is not built from an
            // empty set.
            if (LocalizationManager.Sources.Count == 0)
                LocalizationManager.UpdateSources();

            List<string> languages = LocalizationManager.GetAllLanguages();

            dropdown.ClearOptions();
            dropdown.AddOptions(languages);
            // IndexOf returns -1 when the current language is missing from the list;
            // OnValueChanged clamps such an index to 0.
            dropdown.value = languages.IndexOf(currLanguage);
            // Removing the listener before adding it keeps repeated OnEnable calls from
            // registering it twice.
            dropdown.onValueChanged.RemoveListener(OnValueChanged);
            dropdown.onValueChanged.AddListener(OnValueChanged);
        }

        void OnValueChanged(int index)
        {
            Dropdown dropdown = GetComponent<Dropdown>();

            if (index < 0)
            {
                index = 0;
                dropdown.value = index;
            }

            LocalizationManager.CurrentLanguage = dropdown.options[index].text;
        }
    }
}
