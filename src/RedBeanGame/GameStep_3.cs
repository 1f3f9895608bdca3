using UnityEngine;
using UnityEngine.UI;

namespace RedBeanGame
{
    /// <summary>
    /// The saealsim step. The index of the chosen button under saealsimButtonParent picks the
    /// result picture in GameOver.
    /// </summary>
    public class GameStep_3 : MonoBehaviour
    {
        public Transform saealsimButtonParent;
        int selectedSaealsimIndex;

        public void OnClickNextStep()
        {
            // 새알심을 고르지 않았으면 결과로 넘어가지 않습니다.
            if (selectedSaealsimIndex == -1)
            {
                RedBean.GamePlay.instance.ShowAlert("새알심을 선택해 주세요.");
                return;
            }
            RedBean.RedBeanGameManager.instance.OnClickGameOver();
        }

        // GameStep_3의 시작은 강제적 함수
        // GamePlay에서 호출합니다.
        public void Initialize()
        {
            Debug.Log("GameStep_3 초기화 새알심 선택");
            selectedSaealsimIndex = -1;

            for (int i = 0; i < saealsimButtonParent.childCount; i++)
            {
                GameObject newButton = saealsimButtonParent.GetChild(i).gameObject;
                newButton.transform.Find("Mask/Selected").gameObject.SetActive(false);

                int index = i;
                newButton.GetComponent<Button>().onClick.RemoveAllListeners();
                newButton.GetComponent<Button>().onClick.AddListener(() => OnClickSaealsim(index));
            }
        }

        void OnClickSaealsim(int index)
        {
            // 선택한 버튼만 선택 표시
            for (int i = 0; i < saealsimButtonParent.childCount; i++)
            {
                saealsimButtonParent.GetChild(i).Find("Mask/Selected").gameObject.SetActive(i == index);
            }
            selectedSaealsimIndex = index;
        }

        public int GetSaealsimIndex()
        {
            return selectedSaealsimIndex;
        }
    }
}
