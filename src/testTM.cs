/*
 * Swaps the text's font material between mt1 and mt2 on each Escape key press, starting from mt1.
 */
using UnityEngine;
using TMPro;
public class testTM : MonoBehaviour {
    
    public TextMeshProUGUI txt;

    public Material mt1;
    public Material mt2;

    bool b;
    // Use this for initialization
    void Start () {
        b = false;
        txt.fontMaterial = mt1;
	}

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // b is false while mt1 is shown, so the next press applies mt2.
            if (!b)
            {
                txt.fontSharedMaterial = mt2;
            }
            else
            {
                txt.fontSharedMaterial = mt1;
            }
            b = !b;
        }
    }
}
