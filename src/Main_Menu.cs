/*
 * Handles the main-menu buttons. Each one plays the click sound through SoundManager and then
 * opens the level list, opens the rate or more-games page, restores purchases, or buys the first
 * non-consumable product through IAPManager.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
public class Main_Menu : MonoBehaviour
{	

	
        public Image loadingImage;
        IEnumerator Start ()
	{
                yield return new WaitForSeconds(1f);
        }

	void Update()
	{
		
	}
        
	public void PlayPressed()
	{
                // Play also requests ad placement 4. The loading image is shown after LoadScene is
                // called; this still takes effect because the scene switch completes on a later
                // frame.
                SceneManager.LoadScene("LevelSelection");
                loadingImage.gameObject.SetActive(true);
                SoundManager.instance.OnButtonPressedSound();
                AdsManager.instance.ShowThisSceneAds(4);
        }
        public void RateUs()
        {
                SoundManager.instance.OnButtonPressedSound();
                AdsManager.instance.RateUs();
        }
        public void MoreGame()
        {
                SoundManager.instance.OnButtonPressedSound();
                AdsManager.instance.MoreGames();
        }
        public void Restore()
        {
                SoundManager.instance.OnButtonPressedSound();
                IAPManager.instance.RestorePurchases();
        }
        public void NoAds()
        {
                SoundManager.instance.OnButtonPressedSound();
                // The purchase uses element 0 of nonConsumableProduct, so that array needs at
                // least one entry.
                IAPManager.instance.BuyThisProduct(IAPManager.instance.nonConsumableProduct[0]);

        }

}
