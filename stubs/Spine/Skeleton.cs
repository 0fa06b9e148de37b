// Stand-in for the Spine runtime (Spine.Skeleton): a skeleton with no bones; Update advances its clock.
namespace Spine {
    public class Skeleton {
        private readonly SkeletonData data = new SkeletonData();

        public SkeletonData Data { get { return data; } }
        public float Time { get; private set; }

        public void Update(float delta) {
            Time += delta;
        }

        public void UpdateWorldTransform() {
        }
    }
}
