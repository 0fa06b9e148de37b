using UnityEngine;

public class testlayer : MonoBehaviour {

	/// <summary>
	/// Layer index applied at Start. Unity accepts only 0 to 31.
	/// </summary>
	public int x;
	// Use this for initialization
	void Start () {
		this.gameObject.layer = x;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
