/*
 * Switches the gameplay GUI among the running, paused, ad-revive and game-over panels, leaving
 * only the panel for the given state open. The first copy to wake sets the static Instance, and
 * other code calls SetActiveGameState on it whenever the game's state changes.
 */
using UnityEngine;
using DortaTix;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/GUI/GameState UI")]
    public class GameStateUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject _runningPanel;
        [SerializeField]
        private Dialog _pausePanel;
        [SerializeField]
        private Dialog _gameoverADPanel;
        [SerializeField]
        private GameObject _gameoverPanel;

        public enum State
        {
            Home = 0,
            Running = 1,
            Paused = 2,
            GameoverAD = 3,
            GameOver = 4
        }

        public static GameStateUI Instance { get; private set; }

        /// <summary>
        /// The first instance to wake claims Instance; a later one destroys only this component,
        /// not its GameObject.
        /// </summary>
        private void Awake()
        {
            if (Instance == null)
                Instance = this;
            else
                Destroy(this);
        }

        public void SetActiveGameState(State state)
        {
            // Each handled case sets all four panels, so the result doesn't depend on what was
            // showing before; Home has no case and leaves every panel as it is.
            switch (state)
            {
                case State.Running:
                    _runningPanel.SetActive(true);
                    _pausePanel.CloseDialog();
                    _gameoverADPanel.CloseDialog();
                    _gameoverPanel.SetActive(false);
                    break;

                case State.Paused:
                    _runningPanel.SetActive(false);
                    _pausePanel.OpenDialog();
                    _gameoverADPanel.CloseDialog();
                    _gameoverPanel.SetActive(false);
                    break;

                case State.GameoverAD:
                    _runningPanel.SetActive(false);
                    _pausePanel.CloseDialog();
                    _gameoverADPanel.OpenDialog();
                    _gameoverPanel.SetActive(false);
                    break;

                case State.GameOver:
                    _runningPanel.SetActive(false);
                    _pausePanel.CloseDialog();
                    _gameoverADPanel.CloseDialog();
                    _gameoverPanel.SetActive(true);
                    break;

            }

            
        }
    }
}
