/*
 * Shows a Spine effect for a fixed time. Update runs only while the object is active, so each
 * activation lasts TimeLife seconds. The object then deactivates and resets its skeleton so the
 * animation restarts next time.
 */
using UnityEngine;

public class TimeLifeSpine : MonoBehaviour {
    private SkeletonAnimation skeleton;
    public float TimeLife = 0.5f;

    void Awake() {
        skeleton = gameObject.GetComponent<SkeletonAnimation>();
    }

    void HandleEnd(Spine.AnimationState state, int trackIndex) {
    }

    float time1;
    // Update is called once per frame
    void Update() {
        time1 += Time.deltaTime;
        if (time1 >= TimeLife) {
            // The timer is zeroed before deactivation so the next activation gets the full
            // TimeLife.
            time1 = 0;
            gameObject.SetActive(false);
            skeleton.Reset();
        }
    }
}
