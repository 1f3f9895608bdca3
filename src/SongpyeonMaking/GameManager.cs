/*
 * Shows exactly one of the intro, play and result panels at a time and plays the button sound on
 * each move between them. Each handler goes through SetState, which hides all three panels and
 * then shows the one for the new state, starting play or filling in the score board as it does.
 * The panel, play, result and audio fields must be set before Start, which opens the intro.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SongpyeonMaking
{
    /// <summary>
    /// Switches between the intro, play and result panels and plays button sounds.
    /// </summary>
    public class GameManager : MonoBehaviour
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

        public static GameManager instance;
        public GameObject introPanel;

        public GameState currentState;

        public GamePlay gamePlay;
        public GameOver gameOver;
        public List<AudioClip> audioClips;
        public AudioSource audioSource;

        private void Awake()
        {
            // Only the first GameManager becomes instance; a later one keeps running but cannot be
            // reached through it.
            if (instance == null)
            {
                instance = this;
            }
        }
        private void Start()
        {
            SetState(GameState.Intro);
        }
        public void SetState(GameState newState)
        {
            // Hiding everything first means calling SetState with the current state still restarts
            // it, for example calling StartGame again.
            introPanel.SetActive(false);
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

        public void PlaySound(SoundType soundType)
        {
            // The enum value is the list index, so Button needs a clip at index 0; an empty list
            // throws ArgumentOutOfRangeException.
            audioSource.PlayOneShot(audioClips[(int)soundType]);
        }
    }
}
