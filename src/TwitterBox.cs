using UnityEngine;

/// <summary>
/// This component has no behaviour. It only exists so something can be attached to an object.
/// </summary>
public class TwitterBox : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
