/*
 * While a collider tagged Player stays inside this trigger, health is set back to 100 on every
 * physics step. The same value is written to the on-screen HealthText and to FPSPlayer.hitPoints.
 */
using UnityEngine;

public class OnTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
        void OnTriggerStay(Collider col)
        {
                if (col.gameObject.transform.tag =="Player")
                {
                        FindObjectOfType<HealthText>().healthGui = 100f;
                        FindObjectOfType<FPSPlayer>().hitPoints = FindObjectOfType<HealthText>().healthGui;
                        
                }
                
        }
}
