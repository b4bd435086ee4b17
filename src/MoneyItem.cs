using UnityEngine;

/// <summary>
/// No behaviour; both callbacks are empty.
/// </summary>
public class MoneyItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
