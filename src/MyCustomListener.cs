/*
 * Subscribes to AMMO_EMPTY and logs each notification's sender and parameter; PostEvent posts an
 * incremented counter, so this object receives its own value.
 */
using UnityEngine;

public class MyCustomListener : MonoBehaviour, IListener {

    // Use this for initialization
    void Start () {
        EventManager.Instance.AddListener(EVENT_TYPE.AMMO_EMPTY, this);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private int x = 100;

    public void PostEvent() {
        x++;
        EventManager.Instance.PostNotification(EVENT_TYPE.AMMO_EMPTY, this, x);
    }

    public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Pram = null) {
        Debug.Log(Sender.name);
        Debug.Log(Pram);
    }
}
