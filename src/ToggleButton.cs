/*
 * Switches a two-label toggle: SetOn(true) colours the first label on and the second off and uses
 * the on sprite, while false reverses both colours and uses the off sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour
{
	public Image imgBt;
	public Text txt1;
	public Text txt2;

	public Color colorOn;
	public Color colorOff;

	public Sprite spriteOn;
	public Sprite spriteOff;
	public void SetOn(bool b)
	{
		if (b) {
			txt1.color = colorOn;
			txt2.color = colorOff;

			imgBt.sprite = spriteOn;
		} else {
			txt1.color = colorOff;
			txt2.color = colorOn;

			imgBt.sprite = spriteOff;
		}
	}
}
