/*
 * Drives the level-selection screen. Start makes sure at least level 1 is unlocked and enables the
 * buttons named Level_1 up to the unlocked count. SelectLevel saves the chosen level number before
 * loading the gameplay scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {

        public Image LoadingImage;

	void Start () {
                if (PlayerPrefs.HasKey("LevelSelected"))
                {
                        PlayerPrefs.SetInt("LevelSelected", 0);
                }
             // A missing LevelInfo reads as 0, so the first run unlocks level 1. With LevelInfo 3,
             // buttons Level_1 to Level_3 become interactable.
             if (PlayerPrefs.GetInt("LevelInfo") == 0)
                {
                        PlayerPrefs.SetInt("LevelInfo", 1);
                }
                for (int i = 1; i <= PlayerPrefs.GetInt("LevelInfo"); i++)
                {
                        // Each Level_i object must exist and be active; otherwise Find returns
                        // null and this line throws.
                        GameObject.Find("Level_" + i).GetComponent<Button>().interactable = true;
                }
	}

	
	void Update () {
		
	}

        public void SelectLevel(int lvl)
        {
                SoundManager.instance.OnButtonPressedSound();
                // Saved before the load because GamePlayUi reads it in Start to choose the spawn
                // point and the objective.
                PlayerPrefs.SetInt("LevelSelected",lvl);
                SceneManager.LoadScene("GamePlay");
                LoadingImage.gameObject.SetActive(true);
                        
        }
        public void HomePresed()
        {
                SoundManager.instance.OnButtonPressedSound();
                SceneManager.LoadScene("MainMenu");
                LoadingImage.gameObject.SetActive(true);
        }

}
