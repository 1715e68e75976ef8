// Stand-in for I2 Localization's I2.Loc.RegisterGlobalParameters and ILocalizationParamsManager: while enabled
// the component is one of LocalizationManager.ParamManagers, whose GetParameterValue fills {NAME} in
// translations; registering re-localises the labels.
using UnityEngine;

namespace I2.Loc
{
    public interface ILocalizationParamsManager
    {
        string GetParameterValue(string Param);
    }

    public class RegisterGlobalParameters : MonoBehaviour, ILocalizationParamsManager
    {
        public virtual void OnEnable()
        {
            if (!LocalizationManager.ParamManagers.Contains(this))
            {
                LocalizationManager.ParamManagers.Add(this);
                LocalizationManager.LocalizeAll();
            }
        }

        public virtual void OnDisable()
        {
            LocalizationManager.ParamManagers.Remove(this);
        }

        public virtual string GetParameterValue(string ParamName)
        {
            return null;
        }
    }
}
