using UnityEngine;

namespace I2.Loc
{
	/// <summary>
	/// Simple example of how to switch the current Language
	/// </summary>
	public class Example_ChangeLanguage : MonoBehaviour
	{
		public void SetLanguage_English()	{	SetLanguage ("English"); }
		public void SetLanguage_French()	{	SetLanguage ("French"); }
		public void SetLanguage_Spanish()	{	SetLanguage ("Spanish"); }


		public void SetLanguage( string LangName )
		{
			// A name missing from the language list is ignored, so the current language stays
			// unchanged.
			if (LocalizationManager.HasLanguage(LangName))
				LocalizationManager.CurrentLanguage = LangName;
		}
	}
}
