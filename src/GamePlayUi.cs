/*
 * Runs the in-level screen. It places the player at the spawn point for the selected level, types
 * out that level's objective, turns on-screen button presses and releases into flags on the
 * player's InputControl, and shows the pause, complete and fail panels. The "LevelSelected"
 * preference, from 1 to 5, indexes the spawn and objective arrays and decides which civilians
 * react to firing. Pause, level complete and level fail set Time.timeScale to 0 and request an ad;
 * resume, OK, restart, next and home set it back to 1.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using SWS;
public class GamePlayUi : MonoBehaviour
{
        bool isEmpty = true;
        bool isDead = true;
        
        public Image PauseImage, LevelCompleteImage, LevelFailImage, ObjectiveImage, loadingImage, CounterImage;
        public Text ObjectiveText, BulletText, PlayerHealth, CoinsText, FlagsCount;
        InputControl InputComponent;
        public int FlagsCounter = 7;
        /// <summary>
        /// playerObj is moved to the spawn point in Start and supplies the cached InputControl.
        /// Most handlers look the player up by the name "FPS Player" instead, so input reaches one
        /// object only when both refer to it.
        /// </summary>
        public GameObject playerObj, camera1;
        public GameObject[] PickUps;
        int i;
        int panelCounter;
        int LaserCount;
        /// <summary>
        /// FirePressed uses index 0 for the level 1 talkers, index 1 for the level 5 talkers and
        /// index 2 for the level 5 dancers, so level 5 needs at least three entries here.
        /// </summary>
        public PathManager[] Paths;
        public GameObject Points, Assistance;
        public Button LaserBtn, AssistanceBtn;
        /// <summary>
        /// Read at LevelSelected - 1, so level 1 uses element 0; there must be one entry for each
        /// level that can be selected.
        /// </summary>
        public string[] ObjectiveString;
        /// <summary>
        /// Indexed the same way as ObjectiveString: level 3 spawns at element 2.
        /// </summary>
        public GameObject[] PlayerSpawnPoints;
        public GameObject[] flags;
        public float temp;

        void Start()
        {
                // A LevelSelected of 0, or a missing key, gives index -1 and throws, so the level
                // must be stored before this scene loads.
                playerObj.transform.position = PlayerSpawnPoints[PlayerPrefs.GetInt("LevelSelected") - 1].transform.position;
                // Cached once here. Only the gun-change handlers use this reference; the other
                // handlers search for the player by name on every call.
                InputComponent = playerObj.GetComponent<InputControl>();
                // Starting a coroutine by name runs the method, which types out the objective text.
                StartCoroutine("ObjectiveTextShow");
        }

        IEnumerator ObjectiveTextShow()
        {
                // Appends one character a frame onto whatever ObjectiveText already holds;
                // calling this twice doubles the text.
                foreach (char item in ObjectiveString[PlayerPrefs.GetInt("LevelSelected") - 1].ToCharArray())
                {
                        ObjectiveText.text += item;
                        yield return null;
                }
        }

        /// <summary>
        /// Button availability is checked again every frame from the "CoinsEarned" preference, so
        /// the buttons follow the coin total as soon as it changes.
        /// </summary>
        void Update()
        {
                GameObject.Find("FPS Player").GetComponent<InputControl>().zoomHold = true;
                // 3000 coins enable Assistance and 5000 enable Laser. With 4000 coins, Assistance
                // can be used but Laser stays disabled.
                if (PlayerPrefs.GetInt("CoinsEarned")>=3000)
                {
                        AssistanceBtn.interactable = true;
                }
                else
                {
                        AssistanceBtn.interactable = false;
                }
                if (PlayerPrefs.GetInt("CoinsEarned") >= 5000)
                {
                        LaserBtn.interactable = true;
                }
                else
                {
                        LaserBtn.interactable = false;
                }


        }
        #region Jump & Changing Weapons
        /// <summary>
        /// Each pressed/released pair sets and then clears one InputControl flag, so the flag is
        /// true only while the button is held. Both the down and up events must be wired, or the
        /// flag stays set.
        /// </summary>
        public void SprintPressed()
        {
                // GameObject.Find looks for the exact name "FPS Player" on every call and returns
                // null if no active object has that name, and GetComponent on null then throws.
                GameObject.Find("FPS Player").GetComponent<InputControl>().sprintHold = true;
        }
        public void SprintReleased()
        {
                GameObject.Find("FPS Player").GetComponent<InputControl>().sprintHold = false;
        }
        public void GunChangePressed()
        {
                InputComponent.selectNextPress = true;
        }
        public void GunChangeReleased()
        {
                InputComponent.selectNextPress = false;
        }
        /// <summary>
        /// A grenade press sets both the select and hold flags together; grenadeReleased clears
        /// both.
        /// </summary>
        public void GrenadePrssed()
        {
                GameObject.Find("FPS Player").GetComponent<InputControl>().selectGrenPress = true;
                GameObject.Find("FPS Player").GetComponent<InputControl>().grenadeHold = true;
        }
        public void grenadeReleased()
        {
                GameObject.Find("FPS Player").GetComponent<InputControl>().grenadeHold = false;

                GameObject.Find("FPS Player").GetComponent<InputControl>().selectGrenPress = false;
        }
        #endregion
        public void ReloadPrssed()
        {
                GameObject.Find("FPS Player").GetComponent<InputControl>().reloadPress = true;
        }
        public void ReloadReleased()
        {
                GameObject.Find("FPS Player").GetComponent<InputControl>().reloadPress = false;

        }
        public void CrouchPressed()
        {
                GameObject.Find("FPS Player").GetComponent<InputControl>().crouchHold = true;

        }
        public void CrouchReleased()
        {
                GameObject.Find("FPS Player").GetComponent<InputControl>().crouchHold = false;

        }
        public void ZoomPressed()
        {

                GameObject.Find("FPS Player").GetComponent<InputControl>().zoomHold = true;

        }
        public void ZoomReleased()
        {


                GameObject.Find("FPS Player").GetComponent<InputControl>().zoomHold = false;

        }
        /// <summary>
        /// Fire sets isFire on the FPSPlayer found in the scene and calls FireTheEnemy. It then
        /// stops the animations of named civilians for the current level, and for talkers and
        /// dancers it also enables the matching stickman's splineMove and gives it a path.
        /// </summary>
        public void FirePressed()
        {
                SoundManager.instance.OnButtonPressedSound();
                FindObjectOfType<FPSPlayer>().isFire = true;
                FindObjectOfType<FPSPlayer>().FireTheEnemy();
                // Each block runs only when the named civilian exists and the level matches, so
                // pressing fire again repeats the same assignments.
                if (GameObject.Find("civilian_Talking") != null && PlayerPrefs.GetInt("LevelSelected") == 1)
                {
                        Debug.Log("in this");
                        GameObject.Find("civilian_Talking").GetComponent<Animator>().SetBool("IsRunning", false);
                        GameObject.Find("Stickman Talking").GetComponent<splineMove>().enabled = true;
                        GameObject.Find("Stickman Talking").GetComponent<splineMove>().pathContainer = Paths[0];
                }
                if (GameObject.Find("civilian_Talking1") != null && PlayerPrefs.GetInt("LevelSelected") == 1)
                {
                        GameObject.Find("civilian_Talking1").GetComponent<Animator>().SetBool("IsRunning", false);
                        GameObject.Find("Stickman Talking (1)").GetComponent<splineMove>().enabled = true;
                        GameObject.Find("Stickman Talking (1)").GetComponent<splineMove>().pathContainer = Paths[0];
                }
                // Levels 2 to 4 only stop walking animations; no splineMove path is assigned for
                // them.
                if (GameObject.Find("civilian_Walking") != null && PlayerPrefs.GetInt("LevelSelected") == 2)
                {
                        GameObject.Find("civilian_Walking").GetComponent<Animator>().SetBool("IsRunning", false);
                }
                if (GameObject.Find("civilian_Walking1") != null && PlayerPrefs.GetInt("LevelSelected") == 2)
                {
                        GameObject.Find("civilian_Walking1").GetComponent<Animator>().SetBool("IsRunning", false);
                }
                if (GameObject.Find("civilian_Walking2") != null && PlayerPrefs.GetInt("LevelSelected") == 2)
                {
                        GameObject.Find("civilian_Walking2").GetComponent<Animator>().SetBool("IsRunning", false);
                }
                if (GameObject.Find("civilian_Walking1") != null && PlayerPrefs.GetInt("LevelSelected") == 3)
                {
                        GameObject.Find("civilian_Walking1").GetComponent<Animator>().SetBool("IsRunning", false);
                }
                if (GameObject.Find("civilian_Walking2") != null && PlayerPrefs.GetInt("LevelSelected") == 3)
                {
                        GameObject.Find("civilian_Walking2").GetComponent<Animator>().SetBool("IsRunning", false);
                }
                if (GameObject.Find("civilian_Walking3") != null && PlayerPrefs.GetInt("LevelSelected") == 3)
                {
                        GameObject.Find("civilian_Walking3").GetComponent<Animator>().SetBool("IsRunning", false);
                }
                if (GameObject.Find("civilian_Walking4") != null && PlayerPrefs.GetInt("LevelSelected") == 3)
                {
                        GameObject.Find("civilian_Walking4").GetComponent<Animator>().SetBool("IsRunning", false);
                }
                if (GameObject.Find("civilian_Walking1") != null && PlayerPrefs.GetInt("LevelSelected") == 4)
                {
                        GameObject.Find("civilian_Walking1").GetComponent<Animator>().SetBool("IsRunning", false);
                }
                if (GameObject.Find("civilian_Walking2") != null && PlayerPrefs.GetInt("LevelSelected") == 4)
                {
                        GameObject.Find("civilian_Walking2").GetComponent<Animator>().SetBool("IsRunning", false);
                }
                if (GameObject.Find("civilian_Walking3") != null && PlayerPrefs.GetInt("LevelSelected") == 4)
                {
                        GameObject.Find("civilian_Walking3").GetComponent<Animator>().SetBool("IsRunning", false);
                }
                if (GameObject.Find("civilian_Walking4") != null && PlayerPrefs.GetInt("LevelSelected") == 4)
                {
                        GameObject.Find("civilian_Walking4").GetComponent<Animator>().SetBool("IsRunning", false);
                }
                // Level 5 reacts with the most civilians: talkers move along Paths[1], walkers
                // only stop, and dancers clear IsDancing and move along Paths[2].
                if (GameObject.Find("civilian_Talking") != null && PlayerPrefs.GetInt("LevelSelected") == 5)
                {

                        GameObject.Find("civilian_Talking").GetComponent<Animator>().SetBool("IsRunning", false);
                        GameObject.Find("Stickman Talking").GetComponent<splineMove>().enabled = true;
                        GameObject.Find("Stickman Talking").GetComponent<splineMove>().pathContainer = Paths[1];
                }
                if (GameObject.Find("civilian_Talking1") != null && PlayerPrefs.GetInt("LevelSelected") == 5)
                {

                        GameObject.Find("civilian_Talking1").GetComponent<Animator>().SetBool("IsRunning", false);
                        GameObject.Find("Stickman Talking (1)").GetComponent<splineMove>().enabled = true;
                        GameObject.Find("Stickman Talking (1)").GetComponent<splineMove>().pathContainer = Paths[1];
                }
                if (GameObject.Find("civilian_Talking2") != null && PlayerPrefs.GetInt("LevelSelected") == 5)
                {

                        GameObject.Find("civilian_Talking2").GetComponent<Animator>().SetBool("IsRunning", false);
                        GameObject.Find("Stickman Talking (2)").GetComponent<splineMove>().enabled = true;
                        GameObject.Find("Stickman Talking (2)").GetComponent<splineMove>().pathContainer = Paths[1];
                }
                if (GameObject.Find("civilian_Talking3") != null && PlayerPrefs.GetInt("LevelSelected") == 5)
                {

                        GameObject.Find("civilian_Talking3").GetComponent<Animator>().SetBool("IsRunning", false);
                        GameObject.Find("Stickman Talking (3)").GetComponent<splineMove>().enabled = true;
                        GameObject.Find("Stickman Talking (3)").GetComponent<splineMove>().pathContainer = Paths[1];
                }
                if (GameObject.Find("civilian_Walking1") != null && PlayerPrefs.GetInt("LevelSelected") == 5)
                {
                        GameObject.Find("civilian_Walking1").GetComponent<Animator>().SetBool("IsRunning", false);
                }
                if (GameObject.Find("civilian_Walking2") != null && PlayerPrefs.GetInt("LevelSelected") == 5)
                {
                        GameObject.Find("civilian_Walking2").GetComponent<Animator>().SetBool("IsRunning", false);
                }
                if (GameObject.Find("civilian_Walking3") != null && PlayerPrefs.GetInt("LevelSelected") == 5)
                {
                        GameObject.Find("civilian_Walking3").GetComponent<Animator>().SetBool("IsRunning", false);
                }
                if (GameObject.Find("civilian_Walking4") != null && PlayerPrefs.GetInt("LevelSelected") == 5)
                {
                        GameObject.Find("civilian_Walking4").GetComponent<Animator>().SetBool("IsRunning", false);
                }
                if (GameObject.Find("civilian_Dancing") != null && PlayerPrefs.GetInt("LevelSelected") == 5)
                {
                        GameObject.Find("civilian_Dancing").GetComponent<Animator>().SetBool("IsDancing", false);
                        GameObject.Find("Stickman Dancing").GetComponent<splineMove>().enabled = true;
                        GameObject.Find("Stickman Dancing").GetComponent<splineMove>().pathContainer = Paths[2];
                }
                if (GameObject.Find("civilian_Dancing1") != null && PlayerPrefs.GetInt("LevelSelected") == 5)
                {
                        GameObject.Find("civilian_Dancing1").GetComponent<Animator>().SetBool("IsDancing", false);
                        GameObject.Find("Stickman Dancing (1)").GetComponent<splineMove>().enabled = true;
                        GameObject.Find("Stickman Dancing (1)").GetComponent<splineMove>().pathContainer = Paths[2];
                }
                if (GameObject.Find("civilian_Dancing2") != null && PlayerPrefs.GetInt("LevelSelected") == 5)
                {
                        GameObject.Find("civilian_Dancing2").GetComponent<Animator>().SetBool("IsDancing", false);
                        GameObject.Find("Stickman Dancing (2)").GetComponent<splineMove>().enabled = true;
                        GameObject.Find("Stickman Dancing (2)").GetComponent<splineMove>().pathContainer = Paths[2];
                }
        }
        /// <summary>
        /// Clears the isFire flag that FirePressed set, along with InputControl.fireHold.
        /// </summary>
        public void FireReleased()
        {
                SoundManager.instance.OnButtonPressedSound();
                FindObjectOfType<FPSPlayer>().isFire = false;
                GameObject.Find("FPS Player").GetComponent<InputControl>().fireHold = false;
        }
        /// <summary>
        /// Requests ad placement 3, then freezes time. With timeScale at 0, Time.deltaTime is 0, so
        /// the Timer countdown and the CountUp clock stop too, while the pause panel's buttons
        /// still respond.
        /// </summary>
        public void PausePressed()
        {
                Debug.Log("in pause");
                SoundManager.instance.OnButtonPressedSound();
                AdsManager.instance.ShowThisSceneAds(3);
                Time.timeScale = 0;
                PauseImage.gameObject.SetActive(true);
        }
        /// <summary>
        /// Undoes PausePressed by restoring normal speed and hiding the panel.
        /// </summary>
        public void ResumePressed()
        {
                SoundManager.instance.OnButtonPressedSound();
                Time.timeScale = 1;
                PauseImage.gameObject.SetActive(false);
        }
        /// <summary>
        /// timeScale is global and carries over into the next scene, so it is reset before the
        /// reload. LevelSelected is left unchanged, so the same level restarts.
        /// </summary>
        public void RestartPressed()
        {
                SoundManager.instance.OnButtonPressedSound();
                loadingImage.gameObject.SetActive(true);
                Time.timeScale = 1;
                SceneManager.LoadScene("GamePlay");
        }
        /// <summary>
        /// From level 5, the last one, this returns to the menu. Otherwise it raises LevelSelected,
        /// for example from 2 to 3, and reloads GamePlay, whose Start then reads the new level.
        /// </summary>
        public void NextPressed()
        {
                SoundManager.instance.OnButtonPressedSound();
                loadingImage.gameObject.SetActive(true);
                // Time scale is reset as in RestartPressed, since Next follows level complete.
                Time.timeScale = 1;
                if (PlayerPrefs.GetInt("LevelSelected") == 5)
                {
                        SceneManager.LoadScene("MainMenu");
                }
                else
                {
                        PlayerPrefs.SetInt("LevelSelected", PlayerPrefs.GetInt("LevelSelected") + 1);
                        SceneManager.LoadScene("GamePlay");
                }
        }
        /// <summary>
        /// Time.timeScale is reset here, so the main menu does not open with it still 0 after pause,
        /// complete or fail.
        /// </summary>
        public void HomePressed()
        {
                SoundManager.instance.OnButtonPressedSound();
                loadingImage.gameObject.SetActive(true);
                Time.timeScale = 1;
                SceneManager.LoadScene("MainMenu");
        }
        /// <summary>
        /// Closes the objective panel and sets time back to normal speed.
        /// </summary>
        public void OkPressed()
        {
                SoundManager.instance.OnButtonPressedSound();
                Time.timeScale = 1;
                ObjectiveImage.gameObject.SetActive(false);
        }
        //**************Level Complete***************
        public void LevelComplete()
        {
                LevelCompleteImage.gameObject.SetActive(true);
                
                // LevelInfo holds the highest unlocked level, and it only advances when the player
                // beats that highest level. Replaying an earlier level unlocks nothing; for
                // example, LevelInfo 3 with level 3 selected becomes 4. Level 5 is the last.
                if (PlayerPrefs.GetInt("LevelSelected") == PlayerPrefs.GetInt("LevelInfo") && PlayerPrefs.GetInt("LevelInfo") < 5)
                {
                        PlayerPrefs.SetInt("LevelInfo", PlayerPrefs.GetInt("LevelInfo") + 1);
                }
                // Time is frozen only after the unlock has been saved, and the ad request for
                // placement 1 comes last.
                Time.timeScale = 0;
                AdsManager.instance.ShowThisSceneAds(1);
                
        }
        //**************Level Completed End**************
        //****************Level Failed*****************
        public void LevelFailed()
        {
                // Timer calls this when the countdown reaches zero. It shows the fail panel,
                // freezes time and requests ad placement 2.
                LevelFailImage.gameObject.SetActive(true);
                Time.timeScale = 0;
                AdsManager.instance.ShowThisSceneAds(2);
        }
        //***************Level Failed End****************
}
