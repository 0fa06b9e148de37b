// Stand-in for the Spine runtime (Spine.Unity.SpineAnimation): inspector marker for animation-name fields.
using System;

namespace Spine.Unity {
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute {
    }
}
