// Stand-in for the Spine runtime (Spine.Unity.SkeletonRenderer): holds a Skeleton; nothing is drawn.
using UnityEngine;

namespace Spine.Unity {
    public class SkeletonRenderer : MonoBehaviour {
        private Skeleton _skeleton;

        public Skeleton skeleton {
            get {
                if (_skeleton == null) {
                    _skeleton = new Skeleton();
                }
                return _skeleton;
            }
        }
    }
}
