/*
 * Sizes the menu grid and repositions the panels around it for portrait or landscape. Start caches
 * the grid and its horizontal indent, then picks where the screen size comes from. In the editor
 * it reads the canvas pixel rect and the orientation configured in GameData; on devices it reads
 * the screen resolution and infers orientation from width versus height. Both paths fill the
 * shared pixel fields and call one of two layout methods. Each sets the grid constraint, cell
 * size, fixed anchors for this panel, the menu, the input panel and the button bar, and square
 * sizes for the pictures.
 */
using UnityEngine.UI;
using UnityEngine;

public class BehaviorMenuTableUI : MonoBehaviour
{
    private GridLayoutGroup table;

    private float horizontalPixels; // Pixels Screen Width
    private float verticalPixels; // Pixels Screen Height

    private int commonIndent;

    // hack for changing resolution mobile
    public RectTransform anchorButtonsHorizantal;
    public RectTransform tolderMenu;
    public RectTransform tolderContent;
    public RectTransform[] sizePictures;


    void Start()
    {
        table = GetComponent<GridLayoutGroup>();
        // Space inside the grid not usable by cells across three columns: left and right padding
        // plus two horizontal gaps. For example, padding 10 and 10 with spacing 15 gives 50; the
        // spacing is truncated to an int first.
        commonIndent = table.padding.left + table.padding.right + (int)table.spacing.x * 2;

        if (!Application.isEditor)
        {
            ChangeResolutionMobile();
        }
        else
        {
            ChangeResolutionPlayMode();
        }
    }

    void OnRectTransformDimensionsChange()
    {

        // commonIndent is still 0 until Start has run and table is set, so resize events that
        // arrive earlier are skipped. A grid with zero padding and spacing also skips this path.
        if (commonIndent != 0)
        {
            if (Application.isEditor)
            {
                ChangeResolutionPlayMode();
            }
            else
            {
                ChangeResolutionMobile();
            }
        }

    }

    private void ChangeResolutionPlayMode()
    {
        // In the editor the size comes from the canvas, and orientation is taken from the GameData
        // field rather than measured.
        horizontalPixels = GameData.In.canvas.pixelRect.width;
        verticalPixels = GameData.In.canvas.pixelRect.height;

        switch (GameData.In.orientation)
        {
            case GameData.Orientation.Horizontal:
                SetHorizontalResolution();
                break;
            case GameData.Orientation.Vertical:
                SetVerticalResolution();
                break;
        }


    }

    private void SetVerticalResolution()
    {
        table.constraintCount = 4;

        // The grid gets the height minus 12 percent and 40 pixels more, split into four rows. For
        // example, with 1920 high, 1920 - 230.4 - 40 = 1649.6, giving cells 412.4 high.
        float splitTablePixels = verticalPixels - verticalPixels* 0.12f - 40;
        // Width uses integer division. For 1080 wide with indent 50, (1080 - 50) / 3 = 343, so
        // three cells fit across.
        table.cellSize = new Vector2(((int)horizontalPixels - commonIndent) / 3, splitTablePixels / 4);

        GetComponent<RectTransform>().anchorMin = new Vector2(0.0f, 0.1203592f);
        GetComponent<RectTransform>().anchorMax = new Vector2(1.0f, 1.0f);
        tolderMenu.anchorMin = GetComponent<RectTransform>().anchorMin;
        tolderMenu.anchorMax = GetComponent<RectTransform>().anchorMax;
        // Scroll content is 13.5 percent taller than the screen; 1920 gives 2179.2.
        tolderContent.sizeDelta = new Vector2(tolderContent.sizeDelta.x, verticalPixels + verticalPixels * 0.135f);
        GameData.In.inputPanel.anchorMin = new Vector2(0.075f, 0.187f);
        GameData.In.inputPanel.anchorMax = new Vector2(0.9250001f, 0.811f);
        anchorButtonsHorizantal.anchorMin = new Vector2(0.0f, 0.0f);
        anchorButtonsHorizantal.anchorMax = new Vector2(1.0f, 0.1203592f);

        foreach (var picture in sizePictures)
        {
            // Pictures are made square, with each side equal to the cell width.
            picture.sizeDelta = Vector2.one * table.cellSize.x;
        }
    }

    private void SetHorizontalResolution()
    {
        table.constraintCount = 3;
        // Landscape reserves 22 percent of the height for the bar below the grid.
        float splitTableCoeff = (verticalPixels * 0.22f); // change error for tablet (was 0.265)
        // Cells are square and three fit vertically. With 1080 high and indent 50: (1080 - 50 -
        // 237.6) / 3 ≈ 264.13.
        table.cellSize = Vector2.one * (((int)verticalPixels - commonIndent - splitTableCoeff) / 3f);

        GetComponent<RectTransform>().anchorMin = new Vector2(0.0f, 0.2161823f);
        GetComponent<RectTransform>().anchorMax = new Vector2(1.0f, 1.0f);
        tolderMenu.anchorMin = new Vector2(0.1997481f, 0.2161823f);
        tolderMenu.anchorMax = new Vector2(0.8015007f, 1.0f);
        // Multiplying by 0.5 and then 2 makes the content height equal to the full screen width.
        tolderContent.sizeDelta = new Vector2(tolderContent.sizeDelta.x, horizontalPixels * 0.5f * 2);
        GameData.In.inputPanel.anchorMin = new Vector2(0.2265372f, 0.06660277f); // Ok
        GameData.In.inputPanel.anchorMax = new Vector2(0.7764629f, 0.9350001f); // Ok
        anchorButtonsHorizantal.anchorMin = new Vector2(0.1997481f, 0f);
        anchorButtonsHorizantal.anchorMax = new Vector2(0.8015007f, 0.2135156f);


        foreach (var picture in sizePictures)
        {
            picture.sizeDelta = Vector2.one * table.cellSize.x;
        }

    }

    private void ChangeResolutionMobile()
    {
        horizontalPixels = Screen.currentResolution.width;
        verticalPixels = Screen.currentResolution.height;

        // Portrait only when strictly taller than wide; a square resolution takes the landscape
        // layout.
        if (verticalPixels > horizontalPixels)
        {
            SetVerticalResolution();
        }
        else
        {
            SetHorizontalResolution();
        }
    }
}
