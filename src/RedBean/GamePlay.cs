/*
 * Runs the in-game step sequence. SetState shows only the view in gameViews whose index equals the
 * PlayState value, hides the alert box, calls that view's Initialize by message and highlights the
 * matching child of gameIndicator. StartGame enters Step_1, and OnClickNextStep moves one value
 * forward. Step views reach back through the static instance to advance or to show alerts. Restart
 * and manual buttons are passed on to RedBeanGameManager.instance.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace RedBean
{
    public class GamePlay : MonoBehaviour
    {
        /// <summary>
        /// Only the first Awake sets this. Step components and GameOver reach this object through
        /// it.
        /// </summary>
        public static GamePlay instance;

        public GameObject gameIndicator;
        public GameObject alertBox;
        // 각 게임 스텝의 뷰를 배열로 할당
        public List<GameObject> gameViews;
        public PlayState gameState;

        private void Awake()
        {
            if (instance == null)
                instance = this;
        }

        // GamePlay의 시작은 강제적 함수
        // RedBeanGameManager에서 호출합니다.
        public void StartGame()
        {
            Debug.Log("GamePlay 게임 시작");
            SetState(PlayState.Step_1);
        }


        // GameStep_1 > GameStep_2 > GameStep_3 > GameStep_4 순서로 진행됩니다.
        public void OnClickNextStep()
        {
            // Moves to the next enum value, so PlayState values must be consecutive.
            SetState(gameState + 1);
        }


        // 게임 상태 변경
        public void SetState(PlayState state)
        {
            gameState = state;
            alertBox.SetActive(false);
            
            // The cast state value is used as the list index, so gameViews must hold one view per
            // PlayState value in enum order.
            GameObject currentView = gameViews[(int)gameState];
            gameViews.ForEach(view => view.SetActive(view == currentView));

            // SendMessage calls Initialize on every script on the view after it has been
            // activated, so each step resets its own state whenever it is entered.
            currentView.SendMessage("Initialize");


            SetGameIndicator(gameState);

            Debug.Log("선택된 State : " + gameState.ToString());
        }

        public void SetGameIndicator(PlayState state)
        {
            int index = (int)state;

            gameIndicator.SetActive(true);
            foreach (Transform t in gameIndicator.transform)
            {
                // This compares each child with the child at the state index. gameIndicator
                // therefore needs one child per step, and each of those children needs a child
                // named Active.
                if (t.gameObject != gameIndicator.transform.GetChild(index).gameObject)
                {
                    t.Find("Active").gameObject.SetActive(false);
                }
                else
                {
                    t.Find("Active").gameObject.SetActive(true);
                }
            }
        }

        public void OnClickRestart()
        {
            RedBeanGameManager.instance.OnReStartButton();
        }

        public void OnClickShowManual()
        {
            RedBeanGameManager.instance.ShowManual();
        }


        public void ShowAlert(string message)
        {
            alertBox.SetActive(true);
            alertBox.GetComponentInChildren<TextMeshProUGUI>().text = message;

        }

    }
}
