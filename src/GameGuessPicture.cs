/*
 * Runs guess-the-picture rounds. Each enable shuffles the catalog indices, picks which of the four
 * slots holds the answer, and reshuffles until the answer's entry is not a recent one. Each slot
 * then gets a random variant of the entry at the same position in the shuffled list, and the
 * answer's spoken question plays. A correct click starts the move animation and a sound chain
 * ending in Restart, which resets colors and re-enters OnEnable for the next round.
 * nonRepeatingElements remembers answered entries and empties once it holds the whole catalog.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class GameGuessPicture : MonoBehaviour
{
    public List<Image> picturesGame;

    /// <summary>
    /// Filled with 0 to n-1 by Inic; after a shuffle, positions 0 to 3 are the entries shown in the
    /// slots.
    /// </summary>
    public List<int> sortIndexDataPictures = new List<int>(); // sort not repeating element

    private DataPictures dataPictures;

    private int currentIndexRightPicture;

    /// <summary>
    /// 4 is both the number of slots the answer may fall in and the number of variants each Picture
    /// must have, since variant indices are also drawn from 0 to 3.
    /// </summary>
    private int variantsOneGame = 4; // fixed quantity (behaviorPictureUI.sprited.length)

    private int variantRightPictureSound;

    // hack
    public List<int> nonRepeatingElements = new List<int>(); // fix can not handle the problem if it's immediatelly  1 element in my list


    /// <summary>
    /// Runs only on the first enable, when dataPictures is still null; DataPictures.In must already
    /// be set.
    /// </summary>
    private void Inic()
    {
        dataPictures = DataPictures.In;

        for (int i = 0; i < dataPictures.listPictures.Count; i++)
        {
            sortIndexDataPictures.Add(i);
        }
    }

    private void OnEnable()
    {

        if (dataPictures == null)
        {
            Inic();
        }
        else if (!GetComponent<GridLayoutGroup>().enabled)
        {
            Restart();
            return;
        }

        // sorting 
        sortIndexDataPictures.Shuffle();

        InicGameGuessPicture();
    }

    private void InicGameGuessPicture()
    {
        currentIndexRightPicture = UnityEngine.Random.Range(0, variantsOneGame);

        StartCoroutine(RepeatCheck());
    }

    private IEnumerator RepeatCheck()
    {

        // Setting i to -1 restarts the scan at 0 after each reshuffle, so every remembered entry
        // is checked against the new answer. The history holds unique entries and is cleared at
        // catalog size, so at most n-1 are excluded and a free entry always exists. The short
        // waits spread retries across frames.
        for (int i = 0; i < nonRepeatingElements.Count; i++)
        {
            yield return new WaitForSeconds(0.001f);

            if (nonRepeatingElements[i] == sortIndexDataPictures[currentIndexRightPicture])
            {

                sortIndexDataPictures.Shuffle();
                i = -1;

                yield return new WaitForSeconds(0.001f);
            }
        }

        StartGameGuessPicture();
    }

    private void StartGameGuessPicture()
    {
        for (int i = 0; i < picturesGame.Count; i++)
        {

            // A variant is drawn for each slot; for the answer slot it is kept, because sounds
            // uses the same index as variantsPictures.
            int randomIndex = UnityEngine.Random.Range(0, variantsOneGame);

            if (i == currentIndexRightPicture)
            {
                variantRightPictureSound = randomIndex;
                picturesGame[i].sprite = dataPictures.listPictures[sortIndexDataPictures[i]].variantsPictures[variantRightPictureSound];
            }
            else
            {
                picturesGame[i].sprite = dataPictures.listPictures[sortIndexDataPictures[i]].variantsPictures[randomIndex];
            }

        }

        GameData.In.blueScreen.enabled = false;

        // The question clip is chosen by language index, so voiceQuestionLanguage must follow the
        // German, Russian, English order.
        GameData.In.Sound.clip = dataPictures.listPictures[sortIndexDataPictures[currentIndexRightPicture]].voiceQuestionLanguage[Language.GetIndexLanguage];
        GameData.In.Sound.Play();

        // hack
        nonRepeatingElements.Add(sortIndexDataPictures[currentIndexRightPicture]);

        // With 10 catalog entries, the tenth distinct answer empties the history, and any entry
        // may be asked again.
        if (nonRepeatingElements.Count == dataPictures.listPictures.Count)
        {
            nonRepeatingElements.Clear();
        }
    }
    
    /// <summary>
    /// logic on which write button in inspector in picturesGame 
    /// </summary>
    public void CheckRightPicture(Image picture)
    {
        // picturesGame order must match sibling order, since the clicked image's sibling index is
        // compared with the answer slot. While the grid is disabled, every click is marked red.
        if (picture.transform.GetSiblingIndex() == currentIndexRightPicture && GetComponent<GridLayoutGroup>().enabled)
        { 
            StartCoroutine(GetComponent<MoveRightPictureUI>().CenterMove(picture));
            StartCoroutine(PlaySoundPicture());
            picture.color = Color.green;
        }
        else
        {
            picture.color = Color.red;
        }

    }

    /// <summary>
    /// Plays the animal sound for the chosen variant, then the word in the current language. Each
    /// wait ends within 50 ms of the clip end. If playback time reads zero after a wait, the chain
    /// stops without Restart.
    /// </summary>
    private IEnumerator PlaySoundPicture()
    {
        GameData.In.Sound.clip = dataPictures.listPictures[sortIndexDataPictures[currentIndexRightPicture]].sounds[variantRightPictureSound];
        GameData.In.Sound.Play();

        while (GameData.In.Sound.isPlaying)
        {
            if (Mathf.Abs(GameData.In.Sound.clip.length - GameData.In.Sound.time) < 0.05f)
            {
                break;
            }

            yield return new WaitForSeconds(0.01f); // how morh fast need play next audio
        }

        if (GameData.In.Sound.time == 0)
        {
            yield break;
        }

        // After 1 audio - played 2 audio

        GameData.In.Sound.clip = dataPictures.listPictures[sortIndexDataPictures[currentIndexRightPicture]].soundWordLanguage[Language.GetIndexLanguage];
        GameData.In.Sound.Play();

        while (GameData.In.Sound.isPlaying)
        {
            if (Mathf.Abs(GameData.In.Sound.clip.length - GameData.In.Sound.time) < 0.05f)
            {
                break;
            }

            yield return new WaitForSeconds(0.01f); // how morh fast need play next audio
        }

        if (GameData.In.Sound.time == 0)
        {
            yield break;
        }

        Restart();
    }

    private void Restart()
    {
        GetComponent<MoveRightPictureUI>().BasicState();

        foreach (Image picture in picturesGame)
        {
            picture.color = Color.white;
        }

        OnEnable();
    }

}
