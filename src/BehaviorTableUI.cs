/*
 * Sets the grid cell size once at Start from the canvas pixel size stored in GameData. Each cell
 * is half the canvas in each direction, minus the grid padding on that axis. For example,
 * 1080×1920 with 20 padding on every side gives 500×920.
 */
using UnityEngine.UI;
using UnityEngine;

public class BehaviorTableUI : MonoBehaviour
{
    private GridLayoutGroup table;

    private float verticalPixels; // Pixels Screen Height

    private float horizontalPixels;


    void Start()
    {
        table = GetComponent<GridLayoutGroup>();
        verticalPixels = GameData.In.pixelsCanvas.height;
        horizontalPixels = GameData.In.pixelsCanvas.width;
        table.cellSize = new Vector2(horizontalPixels / 2 - (table.padding.left+table.padding.right), verticalPixels / 2 - (table.padding.top + table.padding.bottom));
    }

}
