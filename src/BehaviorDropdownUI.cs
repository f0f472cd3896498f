/*
 * Binds a language dropdown to GameData. Start selects the option at the current language index,
 * and SetLanguage writes the chosen option's text back as the language name. On resize, the
 * template, content and item heights are scaled to the dropdown's own height.
 */
using UnityEngine;
using UnityEngine.UI;

public class BehaviorDropdownUI : MonoBehaviour
{
    public RectTransform tamplate;
    public RectTransform content;
    public RectTransform item;

    private Dropdown dropdownLanguage;

    void Start()
    {
        dropdownLanguage = GetComponent<Dropdown>();

        dropdownLanguage.value = Language.GetIndexLanguage;
    }

    public void SetLanguage()
    {
        GameData.In.language = dropdownLanguage.options[dropdownLanguage.value].text;
    }

    
    void OnRectTransformDimensionsChange()
    {
        // Items are 80 percent of the dropdown height, and the template holds three of them. For
        // example, a 50-pixel dropdown gives items 40 high and a template 120 high; multiplying by
        // Vector2.up also sets each width delta to 0.
        float toddlerSize = GetComponent<RectTransform>().rect.height * 0.80f;
        tamplate.sizeDelta = Vector2.up * toddlerSize * 3;
        content.sizeDelta = Vector2.up * toddlerSize;
        item.sizeDelta = Vector2.up * toddlerSize;
    }

}
