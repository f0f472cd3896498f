/*
 * Maps language names to the index that selects per-language strings and clips across the UI.
 * GetIndexLanguage looks up the current GameData language and throws KeyNotFoundException for any
 * other name.
 */
using System.Collections.Generic;
using UnityEngine;

public class Language : MonoBehaviour
{
    public static Language In;

    public static Dictionary<string, int> indexLanguage = new Dictionary<string, int>
    {
        {"German",0 },
        {"Russian",1 },
        {"English",2 }
    };

    public static int GetIndexLanguage
    {
        get
        {
            return indexLanguage[GameData.In.language];
        }
    }

    private void Awake()
    {
        In = this;
    }
}
