/*
 * Keeps the splash scene up for five seconds of scaled time, then loads the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour {

	IEnumerator Start () {
		yield return new WaitForSeconds(5f);
		SceneManager.LoadScene("MainMenu");



}

        // Update is called once per frame
        void Update () {
		
	}
}
