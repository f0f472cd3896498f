/*
 * Switches which category panel is visible when a lower button is pressed. A static field, shared
 * by every instance, remembers the open panel; Awake seeds it from whichever owner is active. Each
 * press hides that panel and shows this one. It also resets all lower buttons to their basic
 * sprite and gives this button its active sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UI;

public class BehaviorCategoryUI : MonoBehaviour
{
    public GameObject categoryOwner;

    /// <summary>
    /// Shared by all instances and stays null until an instance whose owner is active at Awake sets
    /// it.
    /// </summary>
    private static GameObject currentCategory;

    public Sprite basicState;
    public Sprite activeState;


    private void Awake()
    {
        if (categoryOwner.activeInHierarchy)
        {
            currentCategory = categoryOwner;
        }
    }

    public void BehaviorButton()
    {
        if (Locking.locking.parentPanelInput.gameObject.activeInHierarchy)
        {
            Locking.locking.BasicStateButtonsLocking();
        }

        DisableState();

        currentCategory.SetActive(false);
        currentCategory = categoryOwner;

        categoryOwner.SetActive(true);

    }

    private void DisableState()
    {
        foreach (Image button in GameData.In.allLowerButtons)
        {
            // Every Image in allLowerButtons must carry a BehaviorCategoryUI, since its basic
            // sprite is read from there.
            button.sprite = button.GetComponent<BehaviorCategoryUI>().basicState;
        }

        GetComponent<Image>().sprite = activeState;
    }

}
