// Stand-in for the Spine runtime (Spine.Unity.SkeletonAnimation): keeps the current animation name
// and loop flag (what the game reads back); nothing is played or drawn.
namespace Spine.Unity {
    public class SkeletonAnimation : SkeletonRenderer {
        public bool loop;
        internal string currentName;
        private Spine.AnimationState _state;

        public Spine.AnimationState state {
            get {
                // A clone made by Instantiate gets its own state.
                if (_state == null || _state.owner != this) {
                    _state = new Spine.AnimationState(this);
                }
                return _state;
            }
        }

        public string AnimationName {
            get { return currentName; }
            set {
                if (currentName == value) {
                    return;
                }
                state.SetAnimation(0, value, loop);
            }
        }

        // Restarts the current animation from its first frame.
        public void Reset() {
            if (!string.IsNullOrEmpty(currentName)) {
                state.SetAnimation(0, currentName, loop);
            }
        }
    }
}
