/*
 * Handles choosing a songpyeon shape. Initialize renames each shape button to its sibling index
 * and binds its click. A click plays the Selected or Idle trigger on each button, parses the index
 * back from the name and shows only the pot child at that index. The index is -1 until a pick and
 * gates OnClickNextStep; GameStep_4 and GameOver read it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SongpyeonMaking
{
    public class GameStep_3 : MonoBehaviour
    {
        public Transform songpyeonShapeButtonParent;
        public Transform songpyeonPot;
        int selectedSongpyeonShapeIndex;

        public void OnClickNextStep()
        {
            if (selectedSongpyeonShapeIndex == -1)
            {
                GamePlay.instance.ShowAlert("송편 모양을 선택해 주세요.");
                return;
            }
            GamePlay.instance.SetState(PlayState.Step_4);
        }

        public void Initialize()
        {
            Debug.Log("GameStep_3 초기화 송편 빚기");
            // -1 marks "no shape yet"; GameStep_4 and GameOver index lists with this value, and
            // the check in OnClickNextStep keeps it from reaching them.
            selectedSongpyeonShapeIndex = -1;

            int index = 0;
            foreach (Transform child in songpyeonShapeButtonParent)
            {
                child.Find("SelectedSign").gameObject.SetActive(false);
                child.GetComponent<Button>().onClick.RemoveAllListeners();
                child.GetComponent<Button>().onClick.AddListener(() => OnClickSongpyeonShape(child));
                // The name carries the index to the click handler; e.g. the third button becomes
                // "2".
                child.name = index.ToString();
                index++;
            }
        }

        public void OnClickSongpyeonShape(Transform songpyeonShape)
        {
            foreach (Transform child in songpyeonShapeButtonParent) // 버튼 초기화
            {
                if (child == songpyeonShape)
                {
                    child.GetComponent<Animator>().SetTrigger("Selected"); // 선택 트리거 호출
                }
                else
                {
                    child.GetComponent<Animator>().SetTrigger("Idle"); // 비선택 트리거 호출
                }
            }
            selectedSongpyeonShapeIndex = int.Parse(songpyeonShape.name);
            // Pot children must follow the buttons' order; an index beyond the pot's children
            // throws.
            Transform pot = songpyeonPot.GetChild(selectedSongpyeonShapeIndex);
            foreach(Transform child in songpyeonPot) // 냄비 송편 모양 변경
            {
                child.gameObject.SetActive(child==pot);
            }
        }

        public int GetSongpyeonShapeIndex()
        {
            return selectedSongpyeonShapeIndex;
        }
    }
}
