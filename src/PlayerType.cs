using UnityEngine;

/// <summary>
/// Both Unity message methods are empty, so the component adds no behaviour.
/// </summary>
public class PlayerType : MonoBehaviour {
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
