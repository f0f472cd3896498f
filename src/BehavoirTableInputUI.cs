/*
 * Keeps the grid's cells square, each side being the rect's height divided by 3.55, whenever the
 * rect resizes.
 */
using UnityEngine;
using UnityEngine.UI;


public class BehavoirTableInputUI : MonoBehaviour
{
    private void OnRectTransformDimensionsChange()
    {
       // For example, a 355-pixel-tall rect gives 100 by 100 cells.
       float valueSizeImg = GetComponent<RectTransform>().rect.height / 3.55f;
        GetComponent<GridLayoutGroup>().cellSize = Vector2.one * valueSizeImg;
    }
}
