// Stand-in for the Spine runtime (Spine.AnimationState): SetAnimation sets the owner's current
// animation on track 0; nothing is played.
namespace Spine {
    public class AnimationState {
        internal readonly Spine.Unity.SkeletonAnimation owner;

        internal AnimationState(Spine.Unity.SkeletonAnimation owner) {
            this.owner = owner;
        }

        public void SetAnimation(int trackIndex, string animationName, bool loop) {
            if (trackIndex == 0) {
                owner.currentName = animationName;
            }
        }
    }
}
