/*
 * Handles picking three fillings. Initialize resets the picked slots and binds each ingredient
 * button, labelling as many buttons as ingredientResourceList covers. Each click adds the button's
 * label to cookedIngredients and fills the next slot under selectedIngredientParent with that
 * resource's selected image, so the number of slots sets how many may be picked. OnClickNextStep
 * advances only once every slot is filled. GetScore counts how many picked labels match its fixed
 * list of correct fillings, and GameOver reads that count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

namespace SongpyeonMaking
{
    public class GameStep_1 : MonoBehaviour
    {
        /// <summary>
        /// Serializable so the list can be filled in the Inspector; name is both the button label
        /// and the key OnClickIngredient uses to find the resource again.
        /// </summary>
        [Serializable]
        public class IngredientResource
        {
            public string name;
            public Texture image;
            public Texture selectedImage;
        }

        public Transform ingredientButtonParent;
        public Transform selectedIngredientParent;
        public List<IngredientResource> ingredientResourceList;
        List<string> ingredientResources;
        /// <summary>
        /// Picked labels in click order; its count is also the index of the next empty slot. It is
        /// created in Initialize, so the click handlers rely on Initialize having run first.
        /// </summary>
        List<string> cookedIngredients;

        public GameStep_1()
        {
            ingredientResourceList = new List<IngredientResource>();

            // This list is not read: the button data, and how many buttons get it, come from
            // ingredientResourceList.
            ingredientResources = new List<string> {
            "강남콩",
            "고추장",
            "설탕",
            "치즈",
            "간장",
            "멸치",
            "대파",
            "볶은깨"};
        }

        public void OnClickNextStep()
        {
            // The slot count is the required number of picks, matching the three named in the
            // alert text.
            if (cookedIngredients.Count < selectedIngredientParent.childCount)
            {
                GamePlay.instance.ShowAlert("재료를 3개 선택해 주세요.");
                return;
            }
            GamePlay.instance.OnClickNextStep();
        }


        public void Initialize()
        {
            Debug.Log("GameStep_1 초기화 송편 재료선택");
            cookedIngredients = new List<string>();

            foreach (Transform child in selectedIngredientParent)
            {
                child.GetComponent<RawImage>().texture = null; // 인스펙터뷰 이미지 제거
                child.gameObject.SetActive(false);
            }

            for (int i = 0; i < ingredientButtonParent.childCount; i++)
            {
                GameObject newButton = ingredientButtonParent.GetChild(i).gameObject;

                // Buttons beyond the resource list keep their scene content but still get the
                // click handler below.
                if (i < ingredientResourceList.Count)
                {
                    newButton.GetComponentInChildren<RawImage>().texture = ingredientResourceList[i].image;
                    newButton.GetComponentInChildren<TextMeshProUGUI>().text = ingredientResourceList[i].name; // 버튼 텍스트 변경
                    newButton.transform.Find("Selected").gameObject.SetActive(false); // 버튼 선택 표시 비활성화
                }

                // 버튼 콜백 추가
                newButton.GetComponent<Button>().onClick.RemoveAllListeners();
                // newButton is declared inside the loop, so each lambda captures its own button;
                // RemoveAllListeners keeps handlers from stacking when the step is entered again.
                newButton.GetComponent<Button>().onClick.AddListener(() => OnClickIngredient(newButton));
            }
        }

        void OnClickIngredient(GameObject ingredientButton)
        {
            GameManager.instance.PlaySound(GameManager.SoundType.Button); // 버튼 효과음 재생

            // Once every slot is filled, further clicks are ignored until the selection is
            // cleared.
            if (cookedIngredients.Count >= selectedIngredientParent.childCount) 
            {
                Debug.Log("재료 선택 초과");
                return; // 최대 3개까지만 선택 가능
            }

            // This runs before the duplicate check, so clicking an already picked item still moves
            // the single Selected mark onto it.
            foreach (Transform child in ingredientButtonParent) // 이전에 선택된 버튼 비활성화
            {
                child.transform.Find("Selected").gameObject.SetActive(child == ingredientButton.transform);
            }

            string selectedText = ingredientButton.GetComponentInChildren<TextMeshProUGUI>().text;
            if (cookedIngredients.Contains(selectedText))
            {
                Debug.Log("이미 선택된 재료입니다: " + selectedText);
                GamePlay.instance.ShowAlert("이미 선택한 재료예요.");
                return; // 선택된 재료는 선택 불가능
            }

            Component selectedView = selectedIngredientParent.GetChild(cookedIngredients.Count); // 선택된 재료 인스펙터뷰 컴포넌트 가져오기

            // The lookup is by label, so resource names should be unique; Find returns the first
            // match.
            IngredientResource selectedResource = ingredientResourceList.Find(x => x.name == selectedText);

            selectedView.GetComponent<RawImage>().texture = selectedResource.selectedImage; // 선택된 재료 텍스쳐 변경
            selectedView.GetComponent<RawImage>().SetNativeSize(); // 선택된 재료 텍스쳐 원본 사이즈로 변경
            selectedView.gameObject.SetActive(true); // 선택된 재료 인스펙터뷰 활성화

            cookedIngredients.Add(selectedText);
        }

        public void OnClickClearSelectedIngredient() // 버튼에서 사용
        {
            cookedIngredients.Clear();

            foreach (Transform child in selectedIngredientParent)
            {
                child.GetComponent<RawImage>().texture = null; // 인스펙터뷰 이미지 제거
                child.gameObject.SetActive(false);
            }

            foreach (Transform child in ingredientButtonParent)
            {
                child.transform.Find("Selected").gameObject.SetActive(false); // 이전에 선택된 버튼 비활성화
            }
            GameManager.instance.PlaySound(GameManager.SoundType.Button); // 버튼 효과음 재생
        }

        public int GetScore()
        {
            // Matching is exact string equality, so picked labels must be spelled like these
            // entries, spaces included.
            List<string> correctIngredients = new List<string>
            {
                "강낭콩",
                "설탕",
                "볶은 깨"
            };

            // Each label can be picked only once, so each correct filling adds at most 1; e.g. two
            // correct fillings plus one other give 2.
            int score = 0;
            foreach (string ingredient in cookedIngredients)
            {
                if (correctIngredients.Contains(ingredient))
                {
                    score++;
                }
            }
            return score;
        }
    }
}
