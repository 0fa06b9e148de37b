/*
 * Holds a static SkillPassiveOfHero value shared across the program; the component has no
 * behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillPassive : MonoBehaviour {
    public static double SkillPassiveOfHero;

    void Start() {
    }
}
