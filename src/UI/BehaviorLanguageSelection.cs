/*
 * Marks the selected language by enabling only the frame of the matching item and storing the
 * language in GameData. Start highlights the current language, and OnClick_SetLanguage is the
 * button entry point.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    [System.Serializable]
    public class LanguageItemUI
    {
        /// <summary>
        /// Must be a name Language.indexLanguage knows, or GetIndexLanguage throws after this
        /// language is selected.
        /// </summary>
        public string Language;
        public Image FrameImage;
    }

    public class BehaviorLanguageSelection : MonoBehaviour
    {
        [SerializeField]
        private List<LanguageItemUI> languageItemsList = new List<LanguageItemUI>();

        private void Start()
        {
            SetLanguage(GameData.In.language);
        }

        public void OnClick_SetLanguage(string language)
        {
            SetLanguage(language);
        }

        public void SetLanguage(string language)
        {
            for (int i = 0; i < languageItemsList.Count; ++i)
            {
                // Exact string equality; if no item matches, every frame is hidden and
                // GameData.In.language keeps its old value. Duplicate names would all be framed.
                if (languageItemsList[i].Language == language)
                {
                    languageItemsList[i].FrameImage.enabled = true;
                    GameData.In.language = language;
                }
                else
                {
                    languageItemsList[i].FrameImage.enabled = false;
                }
            }
        }
    }
}
