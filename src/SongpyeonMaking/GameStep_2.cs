/*
 * Handles picking the dough: one main ingredient and one sub ingredient, each from its own button
 * group. A pick stores the button's label and marks that button while clearing the other group's
 * marks. It also copies the button's mainImage texture into the matching "main" or "sub" preview.
 * Each field can be set once until OnClickClearSelectedIngredient resets both to empty strings;
 * Initialize calls it too. OnClickNextStep requires both picks, and GetScore is true for one exact
 * pair only, which GameOver maps to B1 or B2.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace SongpyeonMaking
{
    public class GameStep_2 : MonoBehaviour
    {
        public Transform mainIngredientButtonParent;
        public Transform subIngredientButtonParent;
        public Transform selectedIngredientParent;

        string mainIngredient;
        /// <summary>
        /// Both fields use the empty string for "nothing picked"; they stay null until
        /// OnClickClearSelectedIngredient runs, which Initialize ensures.
        /// </summary>
        string subIngredient;

        public void OnClickNextStep()
        {
            // Both picks are needed; with either one missing, the alert shows and the step doesn't
            // change.
            if (mainIngredient == "" || subIngredient == "")
            {
                GamePlay.instance.ShowAlert("재료를 2개 선택해 주세요.");
                return;
            }
            GamePlay.instance.OnClickNextStep();
        }

        public void Initialize()
        {
            Debug.Log("GameStep_2 초기화 송편 반죽 재료선택");
            // Calling the clear handler first sets the fields to empty before any button can be
            // clicked; it also clears the Selected marks that the loops below clear again.
            OnClickClearSelectedIngredient();

            for (int i = 0; i < mainIngredientButtonParent.childCount; i++)
            {
                GameObject button = mainIngredientButtonParent.GetChild(i).gameObject;
                button.transform.Find("Selected").gameObject.SetActive(false);
                button.GetComponent<Button>().onClick.RemoveAllListeners();
                // button is declared inside the loop body, so each listener keeps its own button;
                // removing listeners first keeps re-entry from adding duplicates.
                button.GetComponent<Button>().onClick.AddListener(() => OnClickMainIngredient(button));
            }

            for (int i = 0; i < subIngredientButtonParent.childCount; i++)
            {
                GameObject button = subIngredientButtonParent.GetChild(i).gameObject;
                button.transform.Find("Selected").gameObject.SetActive(false);
                button.GetComponent<Button>().onClick.RemoveAllListeners();
                button.GetComponent<Button>().onClick.AddListener(() => OnClickSubIngredient(button));
            }
        }

        void OnClickMainIngredient(GameObject ingredientButton)
        {
            GameManager.instance.PlaySound(GameManager.SoundType.Button);
            string buttonName = ingredientButton.GetComponentInChildren<TextMeshProUGUI>().text;

            // Once a main ingredient is stored, this is true when its label contains the clicked
            // label, as when the same button is clicked again; that case shows an alert instead of
            // the silent return below.
            if (mainIngredient.Contains(buttonName))
            {
                Debug.Log("이미 선택된 재료입니다: " + buttonName);
                GamePlay.instance.ShowAlert("이미 선택한 재료예요.");
                return;
            }

            // Any other main click after a pick is ignored without a message; the player must
            // clear to change it.
            if (mainIngredient != "")
            {
                Debug.Log("메인 재료선택 중복");
                return;
            }

            // Clearing the sub group's marks means only the last clicked button across both groups
            // looks selected, even when both are picked.
            foreach (Transform child in subIngredientButtonParent) // 보조 재료 비활성화
            {
                child.transform.Find("Selected").gameObject.SetActive(false);
            }

            foreach (Transform child in mainIngredientButtonParent) // 버튼을 선택 표시
            {
                child.transform.Find("Selected").gameObject.SetActive(child == ingredientButton.transform);
            }

            // Previews are found by the child names "main" and "sub", and each button needs a
            // child named mainImage with a RawImage.
            Component selectedView = selectedIngredientParent.Find("main");
            selectedView.GetComponentInChildren<RawImage>().texture = ingredientButton.transform.Find("mainImage").GetComponent<RawImage>().texture;
            selectedView.GetComponentInChildren<RawImage>().SetNativeSize();

            selectedView.gameObject.SetActive(true);
            mainIngredient = buttonName;
        }

        /// <summary>
        /// Mirrors OnClickMainIngredient for the sub group and the "sub" preview; a sub pick clears
        /// the main group's marks.
        /// </summary>
        void OnClickSubIngredient(GameObject ingredientButton)
        {
            GameManager.instance.PlaySound(GameManager.SoundType.Button);
            string buttonName = ingredientButton.GetComponentInChildren<TextMeshProUGUI>().text;

            if (subIngredient.Contains(buttonName))
            {
                Debug.Log("이미 선택된 재료입니다: " + buttonName);
                GamePlay.instance.ShowAlert("이미 선택한 재료예요.");
                return;
            }

            if (subIngredient != "")
            {
                Debug.Log("부재료선택 중복");
                return;
            }

            foreach (Transform child in mainIngredientButtonParent) // 메인 재료 비활성화
            {
                child.transform.Find("Selected").gameObject.SetActive(false);
            }

            foreach (Transform child in subIngredientButtonParent) // 버튼을 선택 표시
            {
                child.transform.Find("Selected").gameObject.SetActive(child == ingredientButton.transform);
            }
            
            Component selectedView = selectedIngredientParent.Find("sub");
            selectedView.GetComponentInChildren<RawImage>().texture = ingredientButton.transform.Find("mainImage").GetComponent<RawImage>().texture;
            selectedView.GetComponentInChildren<RawImage>().SetNativeSize();

            selectedView.gameObject.SetActive(true);
            subIngredient = buttonName;
        }

        public void OnClickClearSelectedIngredient() // 버튼에서 호출
        {
            mainIngredient = "";
            subIngredient = "";

            foreach (Transform child in selectedIngredientParent)
            {
                child.GetComponentInChildren<RawImage>().texture = null; // 인스펙터뷰 이미지 제거
                child.gameObject.SetActive(false);
            }

            foreach (Transform child in mainIngredientButtonParent)
            {
                child.transform.Find("Selected").gameObject.SetActive(false); // 버튼 선택 표시 비활성화
            }
            foreach (Transform child in subIngredientButtonParent)
            {
                child.transform.Find("Selected").gameObject.SetActive(false); // 버튼 선택 표시 비활성화
            }
        }

        public bool GetScore()
        {
            // Both labels must match exactly, so any difference in spelling or spacing gives
            // false.
            return mainIngredient == "멥쌀가루" && subIngredient == "물";
        }
    }
}
