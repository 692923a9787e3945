using UnityEngine;

/// <summary>
/// Has no behaviour; it only serves to mark or attach to objects.
/// </summary>
public class zombie : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
