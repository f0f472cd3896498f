/*
 * Slides a picture up from below the canvas when it is enabled, and slides it back down and hides
 * it when pressed. OnEnable places both offsets one canvas height down, enlarges the scale to 1.05
 * and starts Up. OnPointerDown stops any running slide and starts Down from the current position.
 * Both coroutines share pointSegment as the lerp fraction, adding speedMove to it every 0.01
 * seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MovePictureUI : MonoBehaviour, IPointerDownHandler
{
    private RectTransform picture;
    public float speedMove;
    private float offsetVertical;
    private float pointSegment;

    private void OnEnable()
    {
        picture = GetComponent<RectTransform>();
        picture.offsetMax = new Vector2(0, -GameData.In.pixelsCanvas.height);
        picture.offsetMin = new Vector2(0, -GameData.In.pixelsCanvas.height);
        offsetVertical = GameData.In.pixelsCanvas.height;
        transform.localScale = Vector3.one;
        transform.localScale += Vector3.one * 0.05f; // 1.05
        StartCoroutine(Up());
    }

    IEnumerator Up()
    {
        // Mathf.Lerp clamps its fraction, so once pointSegment passes 1 the offset stays at zero;
        // the loop ends only when that leaves the picture at local position zero.
        while (transform.localPosition != Vector3.zero)
        {
            float up = Mathf.Lerp(offsetVertical, 0, pointSegment);
            pointSegment += speedMove;
            picture.offsetMax = new Vector2(0, -up);
            picture.offsetMin = new Vector2(0, -up);
            yield return new WaitForSeconds(0.01f);
        }
        // Resets the fraction so the next slide starts from its beginning.
        pointSegment = 0;
    }

    IEnumerator Down()
    {
        while (transform.localPosition != Vector3.up * -offsetVertical)
        {
            float down = Mathf.Lerp(0, offsetVertical, pointSegment);
            pointSegment += speedMove;
            picture.offsetMax = new Vector2(0, -down);
            picture.offsetMin = new Vector2(0, -down);
            yield return new WaitForSeconds(0.01f);
        }
        pointSegment = 0;
        // Hiding the object means a later activation runs OnEnable again and restarts the upward
        // slide.
        Back();
    }

    public void Back()
    {
        GameData.In.Sound.Stop();
        gameObject.SetActive(false);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        StopAllCoroutines();
        // Turns the current offset into the matching fraction for Down. For example, with a
        // 1000-pixel canvas and offsetMin.y at -250, the slide resumes at 0.25.
        pointSegment = -picture.offsetMin.y / offsetVertical;
        StartCoroutine(Down());
    }
}
