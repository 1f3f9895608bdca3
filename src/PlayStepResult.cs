/*
 * Displays one step's outcome: it turns the panel on, writes the step number and a success or
 * failure label, and shows only the matching member of each image and button pair.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayStepResult : MonoBehaviour
{
    public TextMeshProUGUI stepText;
    public TextMeshProUGUI resultText;
    public Image[] resultImages;
    public GameObject[] buttons;
    public TextMeshProUGUI buttonText;

    private void Start()
    {
        
    } 

    public void SetShow(int step, bool isSuccess)
    {
        gameObject.SetActive(true);

        stepText.text = $"{step}단계 ";
        resultText.text = isSuccess ? "성공!" : "실패!";

        // Index 0 of each pair is the success variant and index 1 the failure one, so both arrays
        // need at least two entries.
        resultImages[0].gameObject.SetActive(isSuccess);
        resultImages[1].gameObject.SetActive(!isSuccess);

        buttons[0].gameObject.SetActive(isSuccess);
        buttons[1].gameObject.SetActive(!isSuccess);

        // Step 3 gets a different button label from every other step.
        buttonText.text = step == 3 ? "결과 보기" : "다음 단계로";
    }
}
