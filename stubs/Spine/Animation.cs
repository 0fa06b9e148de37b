// Stand-in for the Spine runtime (Spine.Animation): a named animation with no timelines; Apply poses nothing.
namespace Spine {
    public class Animation {
        public string Name { get; private set; }

        public Animation(string name) {
            Name = name;
        }

        public void Apply(Skeleton skeleton, float lastTime, float time, bool loop, object events) {
        }
    }
}
