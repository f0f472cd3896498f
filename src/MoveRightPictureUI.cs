/*
 * Moves a chosen grid image to the canvas centre, grows it, and later restores it. CenterMove
 * disables the GridLayoutGroup so it stops placing the image, and makes the image the last sibling
 * so it draws on top. It then steps the image to the centre and starts IncreaseSize. BasicState
 * resets the scale, returns the image to its saved sibling index, re-enables the layout and
 * enables blueScreen. curAnimPiture and curSiblingIndex carry the image between these calls, so
 * BasicState relies on an earlier CenterMove.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MoveRightPictureUI : MonoBehaviour
{
    public float speedMove, speedIncrease, speedDecrease;
    public Image curAnimPiture;
    private int curSiblingIndex;

    public IEnumerator CenterMove(Image picture)
    {
        curAnimPiture = picture;
        GetComponent<GridLayoutGroup>().enabled = false;
        curSiblingIndex = picture.transform.GetSiblingIndex();
        picture.transform.SetAsLastSibling();
        Vector3 pixelCentr = new Vector3(GameData.In.canvas.pixelRect.center.x, GameData.In.canvas.pixelRect.center.y, 0);
        Vector3 direction = pixelCentr - picture.transform.position;
        float distantion = direction.magnitude;
        while (distantion > 1)
        {
            // Steps the local position along a world-space direction; the stop test measures what
            // is left along that direction, which turns negative once a step passes the centre.
            picture.transform.localPosition += direction.normalized * speedMove;
            distantion = Vector3.Dot(pixelCentr - picture.transform.position, direction.normalized);
            yield return new WaitForSeconds(0.01f);
        }
        // Snaps to the exact centre, since the loop stops within one step of it.
        picture.transform.position = GameData.In.canvas.pixelRect.center;
        StartCoroutine(IncreaseSize());
    }

    IEnumerator IncreaseSize()
    {
        float basicSizeDelta = curAnimPiture.rectTransform.sizeDelta.x;
        // Grows the image until its scaled width is within 20 pixels of the canvas width. For
        // example, a 200-wide image on a 1000-pixel canvas stops once its scale reaches 4.9.
        while (basicSizeDelta * curAnimPiture.transform.localScale.x < GameData.In.canvas.pixelRect.width - 20)
        {
            curAnimPiture.transform.localScale += Vector3.one * speedIncrease;
            yield return new WaitForSeconds(0.01f);
        }
    }

    public void BasicState()
    {
        GameData.In.blueScreen.enabled = true;
        curAnimPiture.transform.localScale = Vector3.one;
        // The sibling index is restored before the layout is re-enabled, so the grid puts the
        // image back in its original slot.
        curAnimPiture.transform.SetSiblingIndex(curSiblingIndex);
        GetComponent<GridLayoutGroup>().enabled = true;
    }

    IEnumerator DecreaseSize()
    {
        // Because each step removes a fixed amount, the scale can finish just below 1.
        while (curAnimPiture.transform.localScale.x > 1)
        {
            curAnimPiture.transform.localScale -= Vector3.one * speedDecrease;
            yield return new WaitForSeconds(0.01f);
        }
    }
}
