/*
 * Handles a tap on an animal picture, using the object's name as its resource folder. Each tap
 * shows the next of four picture variants in the shared GameData image and plays a random animal
 * sound from that folder. A coroutine then waits for the sound to end and plays the spoken word
 * for the current language. An analytics event records which tab was tapped.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using System.Collections;

public class BehaviorPictureUI : MonoBehaviour, IPointerDownHandler
{
    private int currentIndex;


    public void OnPointerDown(PointerEventData eventData)
    {

        // The reset happens before loading, so consecutive taps load variants 0, 1, 2, 3, then 0
        // again.
        if(currentIndex == 4)
        {
            currentIndex = 0;
        }

        // The tab root is three levels above this picture and is recorded as the current category.
        GameData.In.currentCategory = transform.parent.parent.parent.gameObject;

        GameData.In.Picture.sprite = Resources.Load<Sprite>(name + "/" + currentIndex.ToString());
        GameData.In.Picture.gameObject.SetActive(true);

        // name must be a key in amountSounds. Random.Range with int arguments excludes the upper
        // bound, so a count of 3 picks clip 0, 1 or 2.
        int quantityPossibleSounds = GameData.In.amountSounds[name];

        int randomSound = Random.Range(0, quantityPossibleSounds);

        GameData.In.Sound.clip = Resources.Load<AudioClip>(name +"/Sound/"+ randomSound.ToString());
        GameData.In.Sound.Play();


        currentIndex++;

        StartCoroutine(PlaySoundWord());

        SendAnalytics();
    }

    private IEnumerator PlaySoundWord()
    {

        while (GameData.In.Sound.isPlaying)
        {


            // Polls every 10 ms and stops waiting within 50 ms of the clip end, or once playback
            // passes 5 seconds, so longer sounds are cut off by the word.
            if (Mathf.Abs(GameData.In.Sound.clip.length - GameData.In.Sound.time) < 0.05f || GameData.In.Sound.time > 5)
            {
                break;
            }

            yield return new WaitForSeconds(0.01f); // how morh fast need play next audio
        }

        // If playback time reads zero when the wait ends, the word clip is not played.
        if (GameData.In.Sound.time == 0)
        {
            yield break;
        }



        GameData.In.Sound.clip = Resources.Load<AudioClip>(name+ "/Word/" + GameData.In.language);
        GameData.In.Sound.Play();
    }


    private void SendAnalytics()
    {
        // The tab is identified by a substring of the name of the object three levels up; names
        // matching none of the four cases send no event.
        if (transform.parent.parent.parent.gameObject.name.Contains("Home"))
        {
            // currentIndex was already advanced, so the event carries 1 to 4 for variants 0 to 3.
            AnalyticsManager.In.SendEvent(AnalyticsEvent.PressAnimalTab1Index, currentIndex);
        }
        else if (transform.parent.parent.parent.gameObject.name.Contains("Zoo"))
        {
            AnalyticsManager.In.SendEvent(AnalyticsEvent.PressAnimalTab2Index, currentIndex);
        }
        else if (transform.parent.parent.parent.gameObject.name.Contains("Farm"))
        {
            AnalyticsManager.In.SendEvent(AnalyticsEvent.PressAnimalTab3Index, currentIndex);
        }
        else if (transform.parent.parent.parent.gameObject.name.Contains("Forest"))
        {
            AnalyticsManager.In.SendEvent(AnalyticsEvent.PressAnimalTab4Index, currentIndex);
        }
    }

}
