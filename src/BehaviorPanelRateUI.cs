/*
 * Counts launches in PlayerPrefs and shows the rating panel on the third one. OnClickRate opens
 * the platform store page built from this app's identifier.
 */
using UnityEngine;
using UnityEngine.UI;

public class BehaviorPanelRateUI : MonoBehaviour
{
    private int amountGames;

    public GameObject panelRate;

    public string myAppleIDForRating;

    private void Awake()
    {
        amountGames = PlayerPrefs.GetInt("AmountGames");

        // A missing key reads as 0. Once the stored count is 3 it is never incremented again, so
        // the panel only appears on the launch that moves the count from 2 to 3.
        if (amountGames != 3)
        {
            amountGames += 1;
            PlayerPrefs.SetInt("AmountGames", amountGames);

            if (amountGames == 3)
            {
                panelRate.SetActive(true);
            }
        }

    }

    public void OnClickRate()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
