// Stand-in for I2 Localization's I2.Loc.Localize: the component on a label. While enabled it shows the
// translation of its Term in the Text (UnityEngine.UI) or TextMeshPro beside it, again whenever the language
// changes. LocalizeEvent runs after MainTranslation is looked up and may change it (the inspector's callback).
// An empty Term takes the label's current text as the term.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        public static string MainTranslation;

        [SerializeField] private string mTerm = "";
        public UnityEvent LocalizeEvent = new UnityEvent();

        public string Term
        {
            get { return mTerm; }
            set { mTerm = value; if (isActiveAndEnabled) OnLocalize(); }
        }

        void OnEnable()
        {
            if (!LocalizationManager.Localizers.Contains(this)) LocalizationManager.Localizers.Add(this);
            OnLocalize();
        }

        void Start()
        {
            OnLocalize();
        }

        void OnDisable()
        {
            LocalizationManager.Localizers.Remove(this);
        }

        public void OnLocalize()
        {
            Text label = GetComponent<Text>();
            TMPro.TextMeshPro mesh = GetComponent<TMPro.TextMeshPro>();
            if (string.IsNullOrEmpty(mTerm))
                mTerm = label != null ? label.text : mesh != null ? mesh.text : null;
            if (string.IsNullOrEmpty(mTerm)) return;

            MainTranslation = LocalizationManager.GetTranslation(mTerm);
            if (LocalizeEvent != null) LocalizeEvent.Invoke();
            if (MainTranslation == null) return;
            if (label != null) label.text = MainTranslation;
            if (mesh != null) mesh.text = MainTranslation;
        }
    }
}
