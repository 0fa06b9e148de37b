using UnityEngine;

public class testani : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
/// <summary>
/// Moving the object to the end of its siblings makes it draw on top of them in UI.
/// </summary>
public class testindex1 : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetIndex(GameObject go)
    {
        go.transform.SetAsLastSibling();
    }
}
