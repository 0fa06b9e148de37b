/*
 * Serializable data for one tutorial step: a text id and flags for which tap icon and backgrounds
 * to show.
 */
using UnityEngine;
using System;

[Serializable]
public class StepTutorial {
    public int IdText;
    public bool ShowTapIcon, BgButton, BgMenu, BgPopup;
}
