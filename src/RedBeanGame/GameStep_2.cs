/*
 * Runs the cooking step. Initialize starts a coroutine that raises cookingProgressSlider from 0 to
 * 1.5 over cooking_duration seconds, and both animators' speedMultiplier follow the slider value.
 * Pressing stop or disabling the view halts the coroutine and freezes the slider. GetScore then
 * turns the frozen value into the progress number that GameOver grades.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RedBeanGame
{
    public class GameStep_2 : MonoBehaviour
    {
        public Slider cookingProgressSlider;
        public Animator cookingPotAnimator;
        public Animator fireAnimator;

        public void OnClickNextStep()
        {
            RedBean.GamePlay.instance.SetState(RedBean.PlayState.Step_3);
        }

        // GameStep_2의 시작은 강제적 함수
        // GamePlay에서 호출합니다.
        public void Initialize()
        {
            Debug.Log("GameStep_2 초기화 팥죽 삶기");

            // 조리시간이 0이하면 기본 10초가 됩니다.
            if (RedBean.RedBeanGameManager.instance.cooking_duration <= 0)
            {
                // The default is written back into the manager, so later rounds read 10 as well.
                RedBean.RedBeanGameManager.instance.cooking_duration = 10;
            }

            StartCoroutine(FillCookingProgressSlider());
        }


        private void OnDisable()
        {
            Debug.Log("GameStep_2 비활성화 팥죽 삶기 중지");
            // GamePlay.SetState deactivates every view that is not current, so leaving this step
            // stops the fill.
            StopAllCoroutines();
        }


        // 슬라이더 채우기 코루틴
        IEnumerator FillCookingProgressSlider()
        {
            float startTime = Time.realtimeSinceStartup;
            cookingProgressSlider.maxValue = 1.5f;
            cookingProgressSlider.value = 0;
            float elapsedTime = 0f;


            float duration = RedBean.RedBeanGameManager.instance.cooking_duration;
            Debug.Log("cooking_duration : " + RedBean.RedBeanGameManager.instance.cooking_duration);
            while (elapsedTime < duration)
            {
                // The value grows linearly with elapsed game time. With 10 seconds, 4 seconds
                // gives 0.6, which is progress 60. The 71-to-100 band that GameOver rates best
                // spans about 4.7 to 6.7 seconds.
                cookingProgressSlider.value = (elapsedTime / duration) * cookingProgressSlider.maxValue;
                elapsedTime += Time.deltaTime;
                yield return null;
                // 끓는 속도를 제어합니다.
                fireAnimator.SetFloat("speedMultiplier", cookingProgressSlider.value);
                cookingPotAnimator.SetFloat("speedMultiplier", cookingProgressSlider.value);
            }
            cookingProgressSlider.value = cookingProgressSlider.maxValue; // 슬라이더가 정확하게 최대값에 도달하도록 설정
            Debug.Log(Time.realtimeSinceStartup - startTime);
        }

        public void OnClickStopCooking()
        {

            RedBean.RedBeanGameManager.instance.PlaySound(RedBean.RedBeanGameManager.SoundType.Button);

            // Stopping the coroutine first keeps the slider at the value it had when the button
            // was pressed.
            StopAllCoroutines();
            OnClickNextStep();
        }


        public int GetScore()
        {
            // The result is truncated to an int from 0 to 150; for example, 0.759 gives 75.
            return (int)(cookingProgressSlider.value * 100);

        }


    }
}
