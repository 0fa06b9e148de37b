/*
 * Plays the Spine skeleton's "tap" animation once on track 0 whenever the primary mouse button
 * goes down anywhere.
 */
using UnityEngine;

public class HeroAnimationControl : MonoBehaviour {

    SkeletonAnimation skeletonAnimation;
	void Awake () {

	}

    void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
    }
    void OnMouseDown()
    {
       
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            SetAnimationName("tap", false);
        }
    }
    void SetAnimationName(string name, bool loop)
    {
        // Skips when that animation is already current, so repeated taps don't restart it.
        if (name == skeletonAnimation.AnimationName)
            return;

        skeletonAnimation.state.SetAnimation(0, name, loop);
    }
}
