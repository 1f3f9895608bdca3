/*
 * Handles steaming. Initialize shows the chosen shape in the pot and starts a coroutine that fills
 * the slider from 0 to 1.5 over ten seconds, feeding the value to the fire and pot animators. The
 * player stops it with OnClickStopCooking, which ends the game through GameManager. GetScore turns
 * the slider value into 0–150 for GameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SongpyeonMaking
{
    public class GameStep_4 : MonoBehaviour
    {
        public Slider cookingProgressSlider;
        public Animator fireAnimator;
        public Animator songpyeonPotAnimator;
        public Transform songpyeonPot;

        public void OnClickNextStep() // 중지버튼
        { 
            GameManager.instance.OnClickGameOver();
        }

        public void Initialize()
        {
            Debug.Log("GameStep_4 초기화 송편 찌기");
            StartCoroutine(FillCookingProgressSlider()); // 코루틴 시작

            // Reads the shape picked in GameStep_3, so this step must be entered after that one.
            int selectedSongpyeonShapeIndex = GamePlay.instance.GetComponentInChildren<GameStep_3>(true).GetSongpyeonShapeIndex();
            Transform pot = songpyeonPot.GetChild(selectedSongpyeonShapeIndex);
            foreach(Transform child in songpyeonPot)
            {
                child.gameObject.SetActive(child==pot);
            }
        }

        private void OnDisable()
        {
            Debug.Log("GameStep_4 비활성화 송편 찌기 중지");
            // Stops the fill when the view is hidden, so it doesn't keep running after a state
            // change.
            StopAllCoroutines();
        }

        IEnumerator FillCookingProgressSlider()
        {
            float startTime = Time.realtimeSinceStartup;
            float duration = 10;
            float maxValue = 1.5f;

            cookingProgressSlider.maxValue = maxValue;
            cookingProgressSlider.value = 0f;

            float elapsedTime = 0f;

            while (elapsedTime < duration)
            {
                // The value grows linearly with frame time; e.g. after 7 seconds it is 0.7 × 1.5 =
                // 1.05, which scores 105 (C3).
                cookingProgressSlider.value = (elapsedTime / duration) * cookingProgressSlider.maxValue;

                elapsedTime += Time.deltaTime;

                yield return null;

                // The animators are updated after the yield, so they get the value set one frame
                // earlier.
                fireAnimator.SetFloat("speedMultiplier", cookingProgressSlider.value);
                songpyeonPotAnimator.SetFloat("speedMultiplier", cookingProgressSlider.value);
            }

            // Left to run out, the slider ends at its maximum, which GetScore turns into 150.
            cookingProgressSlider.value = cookingProgressSlider.maxValue;
            Debug.Log(Time.realtimeSinceStartup - startTime);
        }

        public void OnClickStopCooking() // 버튼에서 사용
        {
            StopAllCoroutines();
            OnClickNextStep();
        }

        public int GetScore()
        {
            // The cast truncates, e.g. 1.009 becomes 100.9 and then 100, staying in C2.
            return (int)(cookingProgressSlider.value * 100);
        }
    }
}
