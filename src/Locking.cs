/*
 * Gates content behind an arithmetic question shown at random on enable. Pressing a digit colors
 * it green or red and disables the first nine input buttons for one second. On a correct answer
 * the gate hides, the scroll animation starts and an analytics event is sent; on a wrong one a new
 * question appears. The buttons are then restored.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using UI;

public class Locking : MonoBehaviour
{
    private string[] examples =
    {
        "1+5=?","6-4=?", "7-4=?","2+3=?","3+6=?","4-2=?","3+5=?","3-2=?","9-5=?","9-2=?"
    };

    /// <summary>
    /// answers[i] is the result of examples[i]; "1+5=?" at index 0 pairs with '6'. Both arrays must
    /// keep the same length and order.
    /// </summary>
    private char[] answers =
    {
        '6','2','3','5','9','2','8','1','4','7'
    };

    private int setRightAnswer;

    public Text question;

    public Transform parentPanelInput;

    [SerializeField]
    private BehaviourScrollToTopAnimation behaviourScrollToTopAnimation;

    public static Locking locking;

    private void Awake()
    {
        locking = this;
    }

    private void OnEnable()
    {
        setRightAnswer = Random.Range(0, examples.Length);

        question.text = examples[setRightAnswer];
    }

    public void InputNumber(Image number)
    {
        // Only the first character of the button's name is compared, so each digit button's name
        // must start with its digit.
        if (number.name[0] == answers[setRightAnswer])
        {
            number.color = Color.green;
        }
        else
        {
            number.color = Color.red;
        }

        StartCoroutine(NextQuestion(number));

    }

    private IEnumerator NextQuestion(Image image)
    {
       
        // parentPanelInput needs at least nine children with a Button and an Image; only the first
        // nine are touched.
        for (int i = 0; i < 9; i++)
        {
            parentPanelInput.GetChild(i).GetComponent<Button>().interactable = false;
        }

        yield return new WaitForSeconds(1);

        // The result is read back from the color set in InputNumber.
        if (image.color == Color.green)
        {
            gameObject.SetActive(false);
            behaviourScrollToTopAnimation.StartAnimation();
            AnalyticsManager.In.SendEvent(AnalyticsEvent.OpenToddlerHeroHud);
        }
        else
        {
            setRightAnswer = Random.Range(0, examples.Length);

            question.text = examples[setRightAnswer];
        }

        BasicStateButtonsLocking();

    }

    /// <summary>
    /// Also called by BehaviorCategoryUI when the category changes while the input panel is
    /// showing.
    /// </summary>
    public void BasicStateButtonsLocking()
    {
        for (int i = 0; i < 9; i++)
        {
            parentPanelInput.GetChild(i).GetComponent<Button>().interactable = true;
            parentPanelInput.GetChild(i).GetComponent<Image>().color = Color.white;
        }
    }
}
