/*
 * Controls the top-level screens. SetState hides the intro, manual, play and result objects, then
 * shows the one for the new GameState. For Play it starts the round through GamePlay.StartGame,
 * and for Result it calls GameOver.ShowScoreBoard. The button handlers switch state and play the
 * button clip. Awake loads cooking_duration and cook_shake_count from a Resources text file before
 * Start opens the intro, so the step scripts read values already taken from that file.
 */
using System.Collections.Generic;
using UnityEngine;
using RedBeanGame;

namespace RedBean
{

    public class RedBeanGameManager : MonoBehaviour
    {
        // 게임 전체 상태
        public enum GameState
        {
            Intro,
            Play,
            Result
        }

        // 게임 효과음 종류
        public enum SoundType
        {
            Button,
        }

        public static RedBeanGameManager instance;
        public GameObject introPanel;
        public GameObject manualPanel;

        public GameState currentState;

        public GamePlay gamePlay;
        public GameOver gameOver;
        public List<AudioClip> audioClips;
        public AudioSource audioSource;

        public int cooking_duration;
        public int cook_shake_count;

        private void Awake()
        {
            // LoadSetting still runs on this object even when another instance already holds the
            // static field.
            if (instance == null)
            {
                instance = this;
            }

            // 게임 구성(리소스) 설정 불러오기
            LoadSetting();
        }
        private void Start()
        {
            SetState(GameState.Intro);
        }
        public void SetState(GameState newState)
        {
            introPanel.SetActive(false);
            manualPanel.SetActive(false);
            // gamePlay is hidden here before Result is shown. This is why GameOver looks up the
            // step components with inactive children included.
            gamePlay.gameObject.SetActive(false);
            gameOver.gameObject.SetActive(false);

            currentState = newState;

            switch (currentState)
            {
                case GameState.Intro:
                    introPanel.SetActive(true);
                    break;
                case GameState.Play:
                    gamePlay.gameObject.SetActive(true);
                    gamePlay.StartGame();
                    break;
                case GameState.Result:
                    gameOver.gameObject.SetActive(true);
                    gameOver.ShowScoreBoard();
                    break;
            }
        }

        public void OnClickGameOver()
        {
            SetState(GameState.Result);
            PlaySound(SoundType.Button);
        }


        // 게임 시작 버튼
        public void OnStartButton()
        {
            SetState(GameState.Play);
            PlaySound(SoundType.Button);
        }
        public void OnReStartButton()
        {
            SetState(GameState.Intro);
            PlaySound(SoundType.Button);
        }

        public void ShowManual()
        {
            // The manual panel overlays the current screen without changing currentState.
            // HideManual closes it again.
            manualPanel.SetActive(true);
            PlaySound(SoundType.Button);
        }
        public void HideManual()
        {
            manualPanel.SetActive(false);
        }



        public void PlaySound(SoundType soundType)
        {
            // Clips are indexed by the SoundType value, so Button, value 0, needs at least one
            // clip in audioClips.
            audioSource.PlayOneShot(audioClips[(int)soundType]);
        }

        /*  
            Resources 폴더에 참조된 파일에 게임 리소스를 설정할 수 있음. 
            Resources/RedBeanSoup/setting.txt
        */
        private void LoadSetting()
        {
            TextAsset textAsset = Resources.Load<TextAsset>("RedBeanSoup/setting");
            Debug.Log("textAsset : " + (textAsset != null ? textAsset.text : null));
            if (textAsset != null)
            {
                // Lines are split on '\n' only. Any line that contains '#' anywhere is skipped as
                // a comment, and so is an empty line.
                string[] lines = textAsset.text.Split('\n');
                foreach (string line in lines)
                {
                    if (line.Contains("#") || string.IsNullOrEmpty(line))
                    {
                        continue;
                    }
                    // '|', '=' 기호를 기준으로 분할
                    string[] texts = line.Split('|', '=');
                    for (int i = 0; i < texts.Length; i++)
                    {
                        // 분할된 텍스트 앞뒤로 있는 공백을 제거
                        texts[i] = texts[i].Trim().ToLower();
                        Debug.Log(texts[i]);
                        // The key checks run inside the loop, so a matching line is parsed once
                        // per split piece, with the same result each time. A matching key with
                        // nothing after a separator throws IndexOutOfRangeException, and a
                        // non-numeric value throws FormatException.
                        if (texts[0].Equals("cooking_duration"))
                        {
                            cooking_duration = int.Parse(texts[1]);
                        }
                        if (texts[0].Equals("cook_shake_count"))
                        {
                            cook_shake_count = int.Parse(texts[1]);
                        }
                    }
                }
            }
        }


    }
}
