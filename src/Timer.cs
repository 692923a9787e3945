/*
 * Counts down from Minute and Seconds each frame and shows the remaining time. When the count
 * reaches zero, it tells GamePlayUi that the level has failed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
public class Timer : MonoBehaviour {
        public int Minute;
        public float Seconds = 0;
        public Text TimerText;
        /// <summary>
        /// Makes sure LevelFailed is called only once when the countdown ends.
        /// </summary>
        bool IsTimeRunning = true;

        void Update() {
                ShowTimer();
        }
        public void ShowTimer()
        {
                Seconds -= Time.deltaTime;
                // When the seconds run out and minutes remain, a minute is borrowed: 2:00 becomes
                // 1:59.
                if (Minute > 0 && Seconds <= 0)
                {
                        Minute--;
                        Seconds = 59;
                }
                else if(Minute == 0 && Seconds <= 0 && IsTimeRunning == true)
                {
                        IsTimeRunning = false;
                        FindObjectOfType<GamePlayUi>().LevelFailed();
                }
                
                // F0 rounds the seconds to a whole number with no leading zero, so seven seconds
                // shows as 1:7.
                TimerText.text = Minute + ":" + Seconds.ToString("F0");
                
        }
}
