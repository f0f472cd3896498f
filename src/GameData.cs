/*
 * Central shared state that other scripts read and write directly through the static In set in
 * Awake. It holds the displayed picture, the audio source, the canvas, panels, lower buttons, the
 * current language name and the orientation. It also holds how many sound clips each animal folder
 * has.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static GameData In;

    [HideInInspector]
    public Image Picture;

    [HideInInspector]
    public AudioSource Sound;

    [HideInInspector]
    public GameObject currentCategory;

    [HideInInspector]
    public Canvas canvas;

    /// <summary>
    /// Captured once in Awake and not refreshed on resize; BehaviorTableUI reads it.
    /// </summary>
    public Rect pixelsCanvas;

    [HideInInspector]
    public Transform menu;

    /// <summary>
    /// Holds a language name such as "English". Language.GetIndexLanguage looks this name up, so
    /// only names in its table work there.
    /// </summary>
    public string language;

    [HideInInspector]
    public Image blueScreen;

    [HideInInspector]
    public Image[] allLowerButtons;

    [HideInInspector]
    public RectTransform inputPanel; // for mobile

    /// <summary>
    /// Read only by BehaviorMenuTableUI's editor path; device layouts infer orientation from the
    /// resolution.
    /// </summary>
    public Orientation orientation;

    /// <summary>
    /// Keys must match the picture object names that BehaviorPictureUI uses as folders. Each value
    /// is how many clips exist in that folder's Sound subfolder, numbered from 0. For example,
    /// "Bird" with 3 lets a tap pick clip 0, 1 or 2.
    /// </summary>
    public Dictionary<string, int> amountSounds = new Dictionary<string, int>()
    {
        {"Ant",1 },
        {"Bear",2 },
        {"Bee",1 },
        {"Bird",3 },
        {"Bull",3 },
        {"Bunny",1 },
        {"Butterfly",1 },
        {"Camel",4 },
        {"Cat",4 },
        {"Caterpillar",2 },
        {"Chick",2 },
        {"Chicken",4 },
        {"Cow",3 },
        {"Crocodile",4 },
        {"Deer",2 },
        {"Dog",4 },
        {"Donkey",1 },
        {"Duck",2 },
        {"Elephant",4 },
        {"Fish",2 },
        {"Fly",2 },
        {"Fox",2 },
        {"Frog",2 },
        {"Gecko",2 },
        {"Goat",1 },
        {"Goose",2 },
        {"GuineaPig",3 },
        {"Hedgehog",2 },
        {"Hippo",4 },
        {"Horse",4 },
        {"Ladybug",1 },
        {"Lion",4 },
        {"Monkey",4 },
        {"Mouse",1 },
        {"Owl",1 },
        {"Parrot",4 },
        {"Penguin",2 },
        {"Pig",3 },
        {"Raccoon",3 },
        {"Rhino",4 },
        {"Sheep",4 },
        {"Snail",1 },
        {"Snake",4 },
        {"Squirrel",4 },
        {"Tiger",4 },
        {"Turtle",1 },
        {"Wolf",4 },
        {"Zebra",4 }
    };


    // Screen orientation ( Mobile )
    public enum Orientation
    {
        Horizontal,
        Vertical
    }

    private void Awake()
    {
        // The system language becomes the starting name; the canvas must already be assigned,
        // because its pixel rect is read next.
        language = Application.systemLanguage.ToString();
        pixelsCanvas = canvas.pixelRect;
        In = this;
    }
}
