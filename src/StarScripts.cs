/*
 * Shows a five-star rating by swapping each image between the on and off sprites, and remembers
 * the last value set (5 by default).
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class StarScripts : MonoBehaviour {

    public Sprite starOn, starOff;
    public List<Image> lstStar = new List<Image>();
    private int valuestar = 5;
	// Use this for initialization
	void Start () {
	
	}

    public int ValueStar {
        get {
            return valuestar;
        }
    }

    public void SetValueStar(int value) {
        // Value 3 lights the first three stars and dims the last two. Values of 5 or more light
        // all of them and values below 1 light none. lstStar needs five entries.
        for (int i = 0; i < 5; i++) {
            if (i < value) {
                lstStar[i].sprite = starOn;
            } else {
                lstStar[i].sprite = starOff;
            }
        }
        valuestar = value;
    }
	
}
