/*
 * Turns the results of the four play steps into a final score, a feedback message and the image of
 * the chosen songpyeon shape. ShowScoreBoard reads each step component under GamePlay.instance. It
 * maps each raw result to a letter tag and a points value, then joins the tags into a key such as
 * "A1+B1+C2" for GetCombinedMessage. It writes the sum, the message and the sprite into child UI
 * elements. The message table is filled once in the constructor and only read afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace SongpyeonMaking
{
    public class GameOver : MonoBehaviour
    {
        public List<Sprite> finalSpriteList;
        public Image finalImage;
        /// <summary>
        /// Keys are the three tags joined with '+'; all 18 combinations of A1–A3, B1–B2 and C1–C3
        /// are present.
        /// </summary>
        Dictionary<string, string> messageDictionary;

        /// <summary>
        /// Filling the table in the constructor means it exists before any call; the collection
        /// initializer adds entries one by one and throws if a key repeats.
        /// </summary>
        public GameOver() {
            messageDictionary = new Dictionary<string, string>
            {
                { "A1+B1+C1", "맛있는데,\n조금 덜 찐 것 같아요!" },
                { "A1+B1+C2", "최고의 송편이에요!" },
                { "A1+B1+C3", "맛있는데,\n너무 오래 찐 것 같아요!" },

                { "A1+B2+C1", "반죽이 조금\n이상하고, 덜 찐 것 같아요!" },
                { "A1+B2+C2", "반죽이 조금\n이상하지만, 맛있어요!" },
                { "A1+B2+C3", "반죽이 조금\n이상하고, 너무 오래 찐 것 같아요!" },


                { "A2+B1+C1", "속 재료가 조금\n이상하고,\n덜 익은 것 같아요!" },
                { "A2+B1+C2", "속 재료가 조금\n이상하지만, 맛있어요!" },
                { "A2+B1+C3", "속 재료가 조금\n이상하고,\n너무 오래 찐 것 같아요!" },

                { "A2+B2+C1", "속 재료가 조금\n이상하고, 덜 찐 것 같아요!" },
                { "A2+B2+C2", "속 재료와 반죽이\n조금 이상한 것 같아요!" },
                { "A2+B2+C3", "속 재료와 반죽이\n조금 이상하고,\n너무 오래 찐 것 같아요!" },

                { "A3+B1+C1", "속 재료가 조금\n이상하고, 덜 찐 것 같아요!" },
                { "A3+B1+C2", "속 재료가 조금\n이상한 것 같아요!" },
                { "A3+B1+C3", "속 재료가 조금\n이상하고,\n너무 오래 찐 것 같아요!" },

                { "A3+B2+C1", "속 재료와 반죽이\n조금 이상하고,\n덜 찐 것 같아요!" },
                { "A3+B2+C2", "속 재료와 반죽이\n조금 이상한 것 같아요!" },
                { "A3+B2+C3", "속 재료와 반죽이\n조금 이상하고,\n너무 오래 찐 것 같아요!" }
            };
        }

        public string GetCombinedMessage(string aTag, string bTag, string cTag)
        {
            // Argument order matters: the same tags in another order, such as "B1+A1+C2", are not
            // in the table.
            string key = aTag + "+" + bTag + "+" + cTag;

            string message;
            if (messageDictionary.TryGetValue(key, out message))
            {
                return message;
            }
            else
            {
                // Returned for any key not in the table; the tags ShowScoreBoard builds always
                // match an entry.
                return "조합에 대한 메시지가 없습니다.";
            }
        }

        internal void ShowScoreBoard()
        {
            // Passing true lets GetComponentInChildren find step views that SetState has
            // deactivated, so each step's last state can still be read after its view is hidden.
            int step_1_score = GamePlay.instance.GetComponentInChildren<GameStep_1>(true).GetScore();
            bool step_2_score = GamePlay.instance.GetComponentInChildren<GameStep_2>(true).GetScore();
            int step_4_score = GamePlay.instance.GetComponentInChildren<GameStep_4>(true).GetScore();
            int songpyeonShapeIndex = GamePlay.instance.GetComponentInChildren<GameStep_3>(true).GetSongpyeonShapeIndex();

            Debug.Log("정상 재료 갯수:" + step_1_score);
            Debug.Log("정상 서브재료 유효 여부:" + step_2_score);
            Debug.Log("송편 익힘 정도:" + step_4_score);
            Debug.Log("선택된 송편모양:" + songpyeonShapeIndex);

            string step1Tag;
            int step1Score;
            // step_1_score counts correct fillings among the picks: 3 gives A1 and 40, 2 gives A2
            // and 20, and 1 or 0 (through default) gives A3 and 10.
            switch (step_1_score)
            {
                case 1:
                    step1Tag = "A3";
                    step1Score = 10;
                    break;
                case 2:
                    step1Tag = "A2";
                    step1Score = 20;
                    break;
                case 3:
                    step1Tag = "A1";
                    step1Score = 40;
                    break;
                default:
                    step1Tag = "A3";
                    step1Score = 10;
                    break;
            }

            string step_2_tag = step_2_score ? "B1" : "B2";
            int step_2_corrected_score = step_2_score ? 30 : 10;

            string step_4_tag;
            int step_4_corrected_score;
            // step_4_score is the slider value times 100, from 0 to 150: 70 or less is C1, 71 to
            // 100 is C2 and the only band worth 30, and above 100 is C3; e.g. 0.85 gives 85, which
            // is C2.
            if (step_4_score <= 70)
            {
                step_4_tag = "C1";
                step_4_corrected_score = 10;
            }
            else if (step_4_score <= 100)
            {
                step_4_tag = "C2";
                step_4_corrected_score = 30;
            }
            else
            {
                step_4_tag = "C3";
                step_4_corrected_score = 10;
            }

            string combinedMessage = GetCombinedMessage
                (step1Tag, step_2_tag, step_4_tag);

            // Totals run from 30 to 100; e.g. two correct fillings, the right dough and a score of
            // 85 give A2+B1+C2 and 20 + 30 + 30 = 80.
            int finalScore = step1Score + step_2_corrected_score + step_4_corrected_score;
            Debug.Log(combinedMessage);

            // UI 업데이트
            transform.Find("Text_FinalScore").GetComponent<TextMeshProUGUI>().text = finalScore.ToString("D2");
            transform.Find("Message/Text_FinalMessage").GetComponent<TextMeshProUGUI>().text = combinedMessage;
            // The index is the position of the shape button picked in GameStep_3, so this list
            // must follow the buttons' order; SetNativeSize then resizes the Image to the sprite.
            finalImage.sprite = finalSpriteList[songpyeonShapeIndex];
            finalImage.SetNativeSize();
        }
    }
}
