// Stand-in for the Spine runtime (Spine.Unity): some game scripts use SkeletonAnimation, SkeletonRenderer
// and [SpineAnimation] with no using directive (Unity's project-wide setup let them), so the namespace is
// imported for the whole build here.
global using Spine.Unity;
