// Stand-in for the Spine runtime (Spine.SkeletonData): no data is loaded, so any named animation is
// handed out as an empty one.
namespace Spine {
    public class SkeletonData {
        public Animation FindAnimation(string animationName) {
            if (string.IsNullOrEmpty(animationName)) {
                return null;
            }
            return new Animation(animationName);
        }
    }
}
