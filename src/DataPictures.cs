/*
 * Holds the picture catalog edited in the inspector and publishes it through the static In set in
 * Awake. Awake also copies the list into a dictionary keyed by keyName, so a duplicate keyName
 * throws ArgumentException there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DataPictures : MonoBehaviour
{
    public static DataPictures In;

    public List<Picture> listPictures = new List<Picture>();

    public Dictionary<string, Picture> box = new Dictionary<string, Picture>();


    private void Awake()
    {
        In = this;

        foreach (Picture element in listPictures)
        {
            box.Add(element.keyName, element);
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// GameGuessPicture indexes soundWordLanguage and voiceQuestionLanguage by
    /// Language.GetIndexLanguage, so those need one clip per language in that order.
    /// variantsPictures and sounds are indexed by the same variant number.
    /// </summary>
    [System.Serializable]
    public struct Picture
    {
        public string keyName; 
        public Sprite[] variantsPictures;
        public AudioClip[] sounds;
        public AudioClip[] soundWordLanguage;
        public List<AudioClip> voiceQuestionLanguage;
    }


}
