/*
 * Drives one weed image from appearance to removal. StartLifeCycle picks a random sprite and
 * lifetime and starts LifeCycle, which fades the image in over about a second, waits, then runs
 * Die to fade it out and destroy the object. OnCut ends any running coroutine and runs Die with
 * the cut sprite and a drift up and to the right. StartLifeCycle sets the image field, so it must
 * run before either path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Weed
{
    public class Weed : MonoBehaviour
    {
        enum WeedState
        {
            Spawning, // 초기상태
            Growing, // 초기 성장 상태
            Living, // 하염없이 성장 상태
            Dying // 죽는 연출 재생 상태
        }

        /// <summary>
        /// The last sprite serves as the cut look; the earlier entries are the spawn looks.
        /// </summary>
        public List<Sprite> weedSpriteList;

        Image image;
        Vector3 initialScale = new Vector3(0.2f, 0.2f, 0.2f);
        Vector3 targetScale;

        float growthDuration = 5.0f;
        float lifeDuration;
        float fadeOutDuration = 1.0f;

        void Start()
        {
           
        }

        public void StartLifeCycle()
        {
            image = GetComponent<Image>();
            // The int overload of Random.Range excludes its upper bound, so the last sprite is
            // never picked here.
            image.sprite = weedSpriteList[Random.Range(0, weedSpriteList.Count - 1)];
            image.SetNativeSize();

            transform.localScale = initialScale;
            image.color = new Color(0, 1, 0, 0);
            targetScale = new Vector3(1, 1, 1);

            // The float overload includes both ends, so the wait lasts 2 to 5 seconds.
            lifeDuration = Random.Range(2f, 5f);
            StartCoroutine(LifeCycle());
        }

        IEnumerator LifeCycle()
        {
            // 1. Fade in 2. wait 3. Die()

            float elapsedTime = 0f;

            // Lerp clamps its factor to 0–1, so alpha reaches 1 once the elapsed time passes one
            // second.
            while (elapsedTime < 1)
            {
                elapsedTime += Time.deltaTime;

                float fadeAlpha = Mathf.Lerp(0f, 1, elapsedTime);
                image.color = new Color(1f, 1f, 1f, fadeAlpha); // Set the alpha value

                yield return null;
            }

            image.color = Color.white;
            transform.localScale = Vector3.one;

            yield return new WaitForSeconds(lifeDuration);

            // Die runs as its own coroutine, so StopAllCoroutines in OnCut also stops it.
            StartCoroutine(Die());
        }

        IEnumerator Die(bool isCut = false)
        {
            float elapsedTime = 0f;
            Sprite cutImage = weedSpriteList[weedSpriteList.Count-1];

            while (elapsedTime < fadeOutDuration)
            {
                elapsedTime += Time.deltaTime;

                // Alpha falls from 1 to 0 over fadeOutDuration; e.g. at 0.5 s of 1 s it is 0.5.
                float fadeAlpha = Mathf.Lerp(1, 0, elapsedTime/fadeOutDuration);
                image.color = new Color(1f, 1f, 1f, fadeAlpha); // Set the alpha value

                if (isCut)
                {
                    image.sprite = cutImage;
                    image.SetNativeSize();
                    // The drift is scaled by frame time, so it moves 50 and 80 units per second
                    // whatever the frame rate.
                    transform.position += new Vector3(50, 80) * Time.deltaTime;
                }

                yield return null;
            }

            Destroy(gameObject);
        }

        public void OnCut()
        {
            // Disabling the collider stops the weed from registering 2D physics contacts while it
            // fades out.
            GetComponent<BoxCollider2D>().enabled = false;
            // Stopping first ends LifeCycle or a running Die, so only the cut fade runs.
            StopAllCoroutines();
            StartCoroutine(Die(true));
        }

        void Update()
        {

        }
    }
}
