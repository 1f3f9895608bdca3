/*
 * Builds the result screen. ShowScoreBoard reads the ingredient count from GameStep_1, the cooking
 * progress from GameStep_2 and an index from GameStep_3, all found under GamePlay.instance. It
 * turns the first two into letter tags and points, then joins the tags into a key for the message
 * dictionary. The summed score and that message go into child text objects found by fixed paths,
 * and the GameStep_3 index picks the sprite.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RedBeanGame
{
    public class GameOver : MonoBehaviour
    {
        // 선택된 새알심 인덱스에 따른 결과 이미지
        public List<Sprite> finalSpriteList;
        public Image finalImage;
        // 점수에 따른 메시지 딕셔너리
        private Dictionary<string, string> messageDictionary;

        public GameOver()
        {
            // The dictionary is filled in the constructor, so it exists before any Unity callback
            // runs.
            messageDictionary = new Dictionary<string, string>
        {
            { "A1+B1", "맛있지만,\n팥을 덜 삶은 것 같아요." },
            { "A1+B2", "최고의 팥죽이에요!" },
            { "A1+B3", "맛있지만, 팥을 너무\n오래 삶은 것 같아요." },
            { "A2+B1", "맛이 조금 특이한데,\n팥을 덜 삶은 것 같아요!" },
            { "A2+B2", "맛이 조금 특이하지만,\n맛있어요!" },
            { "A2+B3", "맛이 조금 특이한데,\n팥을 너무 오래\n삶은 것 같아요!" },
            { "A3+B1", "맛이 이상한데,\n팥을 덜 삶은 것 같아요!" },
            { "A3+B2", "이상한 맛이 나요!" },
            { "A3+B3", "뭔가 이상한 맛이 나고,\n팥을 너무 오래\n삶은 것 같아요." },
        };
        }


        // 조합에 따른 메시지 얻기
        public string GetCombinedMessage(string aTag, string bTag)
        {
            string key = aTag + "+" + bTag;
            if (messageDictionary.TryGetValue(key, out string message))
            {
                return message;
            }
            // This message is returned only for a tag pair outside the nine keys.
            return "조합에 대한 메시지가 없습니다.";
        }

        // 스코어 보드 표시 함수
        internal void ShowScoreBoard()
        {
            // includeInactive true is needed because RedBeanGameManager hides the GamePlay object
            // before it shows this screen.
            int correctIngredientCount = RedBean.GamePlay.instance.GetComponentInChildren<GameStep_1>(true).GetScore();
            int progress = RedBean.GamePlay.instance.GetComponentInChildren<GameStep_2>(true).GetScore();
            int saealsimIndex = RedBean.GamePlay.instance.GetComponentInChildren<GameStep_3>(true).GetSaealsimIndex();

            Debug.Log("정상속재료 갯수:" + correctIngredientCount.ToString());
            Debug.Log("팥죽 익힘 정도:" + progress.ToString());
            Debug.Log("선택된 새알심 인덱스:" + saealsimIndex.ToString());


            string aTag;
            int aScore;

            // 정상 재료 2개는 40점, 3개는 50점, 그 외는 30점
            switch (correctIngredientCount)
            {
                // Counts of 0 or 1 fall to the default A3. GameStep_1 cannot report more than 3,
                // because it counts distinct picked labels against a list of three names.
                case 2:
                    aTag = "A2";
                    aScore = 40;
                    break;
                case 3:
                    aTag = "A1";
                    aScore = 50;
                    break;
                default:
                    aTag = "A3";
                    aScore = 30;
                    break;
            }

            string bTag;
            int bScore;

            // 팥죽 익힘 정도에 대한 평가: 71에서 100까지가 적당
            if (progress <= 70)
            {
                bTag = "B1";
                bScore = 30;
            }
            else if (progress > 70 && progress <= 100)
            {
                // progress is the slider value times 100 and can reach 150, so B3 covers
                // overcooking from 101 to 150.
                bTag = "B2";
                bScore = 50;
            }
            else
            {
                bTag = "B3";
                bScore = 30;
            }

            string message = GetCombinedMessage(aTag, bTag);
            // Example: three listed ingredients (A1, 50) with progress 85 (B2, 50) give 100. The
            // lowest possible total is 30 + 30 = 60.
            int finalScore = aScore + bScore;

            // 결과 출력
            Debug.Log($"테스트용> 스코어: {finalScore}점, 태그: {aTag} + {bTag}, 메시지: {message}");


            // 화면에 표시할 UI 요소 찾기
            TextMeshProUGUI textFinalScore = transform.Find("Final/Text_FinalScore").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI textFinalMessage = transform.Find("Final/Message/Text_FinalMessage").GetComponent<TextMeshProUGUI>();

            textFinalScore.text = finalScore.ToString("D2");
            textFinalMessage.text = message;
            // saealsimIndex must be a valid index into finalSpriteList.
            finalImage.sprite = finalSpriteList[saealsimIndex];

        }
    }

}
