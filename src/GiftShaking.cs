using UnityEngine;

/// <summary>
/// Both engine hooks are empty, so this component never moves its object.
/// </summary>
public class GiftShaking : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
