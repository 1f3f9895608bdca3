/*
 * Runs the step-by-step play flow through one static instance that the step components reach.
 * SetState shows only the view for the current PlayState, calls its Initialize through SendMessage
 * and highlights the matching indicator item. Steps advance by adding one to the enum. ShowAlert
 * shows messages that the next state change hides.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

namespace SongpyeonMaking
{
    public class GamePlay : MonoBehaviour
    {
        public static GamePlay instance;

        public GameObject gameIndicator;
        public GameObject alertBox;
        public List<GameObject> gameViews;
        public PlayState gameState;

        private void Awake()
        {
            // Only the first GamePlay to wake becomes instance; later ones keep running but can't
            // be reached through it.
            if (instance == null)
            {
                instance = this;
            }
        }

        public void StartGame()
        {
            Debug.Log("GamePlay 게임 시작");
            SetState(PlayState.Step_1);
        }

        public void OnClickNextStep() // 버튼에서 사용
        {
            // Moves to the next enum value. This assumes gameViews is ordered like PlayState
            // and has an entry for that value.
            SetState(gameState + 1);
        }

        public void SetState(PlayState state)
        {
            gameState = state;
            alertBox.SetActive(false);

            // The enum value is used directly as the list index, so gameViews must follow
            // PlayState's order.
            GameObject currentView = gameViews[(int)gameState];
            gameViews.ForEach(view => view.SetActive(view == currentView));
            // The view is activated before SendMessage calls Initialize on its components, so each
            // step resets itself on every entry.
            currentView.SendMessage("Initialize");

            SetGameIndicator(gameState);
            Debug.Log("선택된 State : " + gameState);
        }

        public void SetGameIndicator(PlayState state)
        {
            int index = (int)state;
            gameIndicator.SetActive(true); // 인디케이터 뷰 활성화
            foreach (Transform child in gameIndicator.transform)
            {
                // Indicator children are matched to states by sibling position, so they must
                // follow PlayState's order too.
                if (child.gameObject != gameIndicator.transform.GetChild(index).gameObject)
                {
                    child.Find("Active").gameObject.SetActive(false); // 선택되지 않은 항목은 회색 처리
                }
                else
                {
                    child.Find("Active").gameObject.SetActive(true); // 선택된 항목 활성화
                }
            }
        }

        public void ShowAlert(string message)
        {
            alertBox.SetActive(true);
            alertBox.GetComponentInChildren<TextMeshProUGUI>().text = message;
        }
    }
}
