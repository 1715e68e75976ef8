using UnityEngine;
using UnityEngine.Events;

namespace I2.Loc
{
	public class CallbackNotification : MonoBehaviour 
	{
        public void OnModifyLocalization()
        {
            // With an empty translation there is nothing to substitute.
            if (string.IsNullOrEmpty(Localize.MainTranslation))
                return;


            // Here we are finding the translation of the term "Color/Red" in the localization manager
            // and inserting it in place of the {PLAYER_COLOR} tag

            string playerColor = LocalizationManager.GetTranslation("Color/Red");

            // Every {PLAYER_COLOR} tag is replaced with the translated Color/Red term.
            Localize.MainTranslation = Localize.MainTranslation.Replace("{PLAYER_COLOR}", playerColor);
        }
    }
}
