using UnityEngine;

public class GameController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // vSyncCount must be 0, otherwise Unity ignores targetFrameRate and syncs to the display.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }
}
