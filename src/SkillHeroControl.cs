/*
 * Shows a skill banner. The first activation slides the object toward the world origin, and on
 * arrival it reveals the child for that skill type. The banner stays for TimeShow seconds, then
 * hides everything and moves 12 units right. Activating again while it is showing enables that
 * skill's child as well and restarts the timer, so several children can be visible at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillHeroControl : MonoBehaviour {
    private bool _isActive, _start;
    public float TimeShow;
    private float _currentTime;
    public GameObject bg;
    public GameObject autoDig, criticalDig, multiDig, powerUpDig;
    // Use this for initialization
    void Start() {
        // All skill children start hidden; only Update or a repeat activation reveals them.
        _start1 = false;
        autoDig.SetActive(false);
        criticalDig.SetActive(false);
        multiDig.SetActive(false);
        powerUpDig.SetActive(false);
    }

    public void ActiveAutoDig() {
        if (!_isActive) {
            // Skill type codes are 1 auto dig, 2 power-up, 3 critical and 4 multiple; Update uses
            // them to choose the child to reveal.
            _isActive = true;
            _start = true;
            typeSkill = 1;
            gameObject.SetActive(true);
        } else {
            autoDig.SetActive(true);
        }
        // Restarts the display countdown. The countdown only runs after the slide-in has finished.
        _currentTime = 0;
    }

    public void ActivePowerUp() {
        if (!_isActive) {
            _isActive = true;
            _start = true;
            typeSkill = 2;
            gameObject.SetActive(true);
        } else {
            powerUpDig.SetActive(true);
        }
        _currentTime = 0;
    }


    public void ActiveCritical() {
        if (!_isActive) {
            _isActive = true;
            _start = true;
            typeSkill = 3;
            gameObject.SetActive(true);
        } else {
            criticalDig.SetActive(true);
        }
        _currentTime = 0;
    }

    public void ActiveMultiple() {
        if (!_isActive) {
            _isActive = true;
            _start = true;
            typeSkill = 4;
            gameObject.SetActive(true);
        } else {
            multiDig.SetActive(true);
        }
        _currentTime = 0;
    }


    // Update is called once per frame
    private bool _start1;
    private int typeSkill;
    void Update() {
        if (_start) {
            // Slides at 60 units per second. MoveTowards lands exactly on the target once within
            // one step, so the equality check below is reached.
            transform.position = Vector3.MoveTowards(transform.position, Vector3.zero, 60 * Time.deltaTime);
            if (transform.position == Vector3.zero) {
                _start = false;
                _start1 = true;
                switch (typeSkill) {
                    case 1:
                        autoDig.SetActive(true);
                        break;
                    case 2: powerUpDig.SetActive(true);
                        break;
                    case 3: criticalDig.SetActive(true);
                        break;
                    case 4: multiDig.SetActive(true);
                        break;
                }
            }
        }
        if (_start1) {
            _currentTime += Time.deltaTime;
            // Once TimeShow has elapsed after arrival, the banner resets. The 12-unit shift places
            // it off to the right, so the next activation slides in again.
            if (_currentTime >= TimeShow) {
                _isActive = false;
                gameObject.transform.position += new Vector3(12, 0, 0);
                gameObject.SetActive(false);
                autoDig.SetActive(false);
                criticalDig.SetActive(false);
                multiDig.SetActive(false);
                powerUpDig.SetActive(false);
                _start1 = false;
            }
        }
    }
}
