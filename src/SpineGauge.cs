/*
 * Draws a gauge by posing a skeleton at a point in its fill animation. Each frame, including in
 * the editor, the animation named fillAnimationName is applied at time fill, and then the
 * skeleton's world transform is updated. The animation lookup is cached after the first success,
 * and nothing happens until both the skeleton and the animation exist.
 */
using UnityEngine;
using Spine;

[RequireComponent(typeof(SkeletonRenderer))]
[ExecuteInEditMode]
public class SpineGauge : MonoBehaviour {
    [Range(0f, 1f)]
    public float fill;

    [SpineAnimation]
    public string fillAnimationName;
    private Spine.Animation fillAnimation;

    private SkeletonRenderer skeletonRenderer;

    void Start() {
        skeletonRenderer = GetComponent<SkeletonRenderer>();
    }

    void Update() {
        Skeleton skeleton = skeletonRenderer.skeleton;
        if (skeleton == null) {
            return;
        }
        if (fillAnimation == null) {
            fillAnimation = skeleton.Data.FindAnimation(fillAnimationName);
            if (fillAnimation == null) {
                return;
            }
        }
        // fill is used as the animation time in seconds, so the 0 to 1 slider covers the first
        // second of the clip.
        fillAnimation.Apply(skeleton, 0, fill, false, null);

        skeleton.Update(Time.deltaTime);
        skeleton.UpdateWorldTransform();
    }
}
