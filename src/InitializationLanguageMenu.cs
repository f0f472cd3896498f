/*
 * Fills the menu labels at Start from a table of strings per language. The table is indexed first
 * by Language.GetIndexLanguage, then by the label's position in allMenuTexts. Labels are set only
 * once, so later language changes are not reflected.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class InitializationLanguageMenu : MonoBehaviour
{
    public List<Text> allMenuTexts = new List<Text>();

    /// <summary>
    /// Row order must match Language.indexLanguage: German 0, Russian 1, English 2. Each row has
    /// nine strings, so allMenuTexts may hold at most nine labels.
    /// </summary>
    public List<string[]> textsLanguage = new List<string[]>()
    {
        new string[] // German
        {
            "Kategorie1 Beispiel",
            "Kategorie2 vollstandiges Beispiel",
            "Kategorie3 vollstandiges Beispiel",
            "Kategorie4 vollstandiges Beispiel",
            "Kategorie5 vollstandiges Beispiel",
            "Kategorie6 vollstandiges Beispiel",
            "Kategorie7 vollstandiges Beispiel",
            "Änderung der Sprache",
            "Raten Sie das Bild"
        },
         new string[] // Russia
         {
            "Категория1 пример",
            "Драгая категория2",
            "Драгая категория3",
            "Драгая категория4",
            "Драгая категория5",
            "Драгая категория6",
            "Драгая категория7",
            "Изменение языка",
            "Угадай картинку"
         },
          new string[] // English
          {
            "Category1 example",
            "Other category2",
            "Other category3",
            "Other category4",
            "Other category5",
            "Other category6",
            "Other category7",
            "Change language",
            "Guess the picture"
          }
    };

    void Start()
    {
        for (int i = 0; i < allMenuTexts.Count; i++)
        {
            // With English, index 2, label 7 gets "Change language" and label 8 gets "Guess the
            // picture".
            allMenuTexts[i].text = textsLanguage[Language.GetIndexLanguage][i];
        }
    }

}
