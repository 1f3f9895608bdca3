/*
 * Runs the ingredient-picking step. Initialize labels the buttons under ingredientButtonParent
 * from ingredientResources, empties the slots under selectedIngredientParent and wires each button
 * to OnClickIngredient. Each accepted pick fills the next free slot with the resource's
 * selectedImage and appends the button's label to cookedIngredients; the clear button resets both.
 * OnClickNextStep lets GamePlay advance only when every slot is filled and one required name is
 * present. GetScore later counts how many picks belong to a fixed list of three names.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RedBeanGame
{
    public class GameStep_1 : MonoBehaviour
    {
        public Transform ingredientButtonParent;
        public Transform selectedIngredientParent;
        public List<IngredientResource> ingredientResources;
        /// <summary>
        /// Holds button labels in pick order. Its Count is also the index of the next free slot.
        /// </summary>
        public List<string> cookedIngredients;
        
        public void OnClickNextStep()
        {
            RedBean.RedBeanGameManager.instance.PlaySound(RedBean.RedBeanGameManager.SoundType.Button);

            // The number of slot children sets how many picks are required; the alert text assumes
            // three slots.
            if (cookedIngredients.Count < selectedIngredientParent.childCount)
            {
                RedBean.GamePlay.instance.ShowAlert("재료를 3개 선택해 주세요.");
                return;
            }
            if (!cookedIngredients.Contains("팥"))
            {
                RedBean.GamePlay.instance.ShowAlert("팥은 무조건 선택해야 해요.");
                return;
            }
            RedBean.GamePlay.instance.OnClickNextStep();
        }

        // GameStep_1의 시작은 강제적 함수
        // GamePlay에서 호출합니다.
        public void Initialize()
        {
            Debug.Log("GameStep_1 초기화 팥죽 재료선택");

            // Initialize runs every time the step is entered, so picks from an earlier round are
            // discarded here.
            cookedIngredients = new List<string>();

            foreach (Transform child in selectedIngredientParent)
            {
                var image = child.GetComponent<RawImage>();
                image.texture = null;
                child.gameObject.SetActive(false);
            }

            for (int i = 0; i < ingredientButtonParent.childCount; i++)
            {
                GameObject newButton = ingredientButtonParent.GetChild(i).gameObject;

                // Buttons past the end of ingredientResources keep whatever label and image they
                // already had, but they still get a click handler.
                if (i < ingredientResources.Count)
                {
                    newButton.GetComponentInChildren<RawImage>().texture = ingredientResources[i].image;
                    newButton.GetComponentInChildren<TextMeshProUGUI>().text = ingredientResources[i].name;

                    newButton.transform.Find("Mask/Selected").gameObject.SetActive(false);
                }

                // Clearing the listeners first stops handlers from stacking up when the step is
                // entered again.
                newButton.GetComponent<Button>().onClick.RemoveAllListeners();
                // newButton is declared inside the loop, so each lambda captures its own button.
                newButton.GetComponent<Button>().onClick.AddListener(() => OnClickIngredient(newButton));
            }
        }
        private void OnClickIngredient(GameObject ingredientButton)
        {

            // 선택된 재료 갯수가 제한 갯수보다 크거나 같으면 초과입니다.
            if (cookedIngredients.Count >= selectedIngredientParent.childCount)
            {
                Debug.Log("재료 선택 초과");
                return;
            }

            // The highlight moves to the clicked button before the duplicate check, so clicking an
            // already chosen ingredient still moves it.
            foreach (Transform child in ingredientButtonParent)
            {
                child.transform.Find("Mask/Selected").gameObject.SetActive(child == ingredientButton.transform);
            }

            IngredientResource selectedIngredient;
            string selectedText = ingredientButton.GetComponentInChildren<TextMeshProUGUI>().text;

            // Duplicates are detected by label text, so two buttons with the same label count as
            // one ingredient.
            if (cookedIngredients.Contains(selectedText))
            {
                Debug.Log("이미 선택된 재료입니다: " + selectedText);
                RedBean.GamePlay.instance.ShowAlert("이미 선택한 재료예요.");
                return;
            }

            // Example: with two picks already made, the third fills the slot child at index 2.
            var selectedView = selectedIngredientParent.GetChild(cookedIngredients.Count);
            // The resource is looked up by label. This relies on the label having been set from
            // that resource's name in Initialize.
            selectedIngredient = ingredientResources.Find(x => x.name == selectedText);
            selectedView.GetComponent<RawImage>().texture = selectedIngredient.selectedImage;
            selectedView.GetComponent<RawImage>().SetNativeSize();
            selectedView.gameObject.SetActive(true);
            cookedIngredients.Add(selectedText);
        }

        public void OnClickClearSelectedIngredient()
        {
            cookedIngredients.Clear();

            foreach (Transform child in selectedIngredientParent)
            {
                var image = child.GetComponent<RawImage>();
                image.texture = null;
                child.gameObject.SetActive(false);
            }

            foreach (Transform child in ingredientButtonParent)
            {
                child.transform.Find("Mask/Selected").gameObject.SetActive(false);
            }
            RedBean.RedBeanGameManager.instance.PlaySound(RedBean.RedBeanGameManager.SoundType.Button);

        }

        public int GetScore()
        {

            // Example: picking all three listed names scores 3, and picking two of them plus any
            // other ingredient scores 2.
            var correctIngredients = new List<string>();
            correctIngredients.Add("팥");
            correctIngredients.Add("찹쌀");
            correctIngredients.Add("찹쌀가루");

            int correctIngredientCount = 0;
            foreach (var ingredient in cookedIngredients)
            {
                if (correctIngredients.Contains(ingredient))
                {
                    correctIngredientCount += 1;
                }
            }
            return correctIngredientCount;
        }

        [System.Serializable]
        public class IngredientResource
        {
            /// <summary>
            /// This must equal the button label text, because picks are matched back to resources
            /// by name.
            /// </summary>
            public string name;
            public Texture image;
            public Texture selectedImage;
        }

    }
}
