using UnityEngine;

public class ParticleCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
        /// <summary>
        /// Currently does nothing when the collider has a CharacterDamage component.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
                if (other.gameObject.GetComponent<CharacterDamage>())
                {
                }
        }
}
