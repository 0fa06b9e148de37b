// Stand-in for iTween (the tweening library): only the path helpers the game calls. A point on the path
// is found on a Catmull-Rom curve through the nodes, by fraction of the path's length.
using UnityEngine;

public class iTween {
    public static Vector3 PointOnPath(Vector3[] path, float percent) {
        if (path.Length == 1) {
            return path[0];
        }
        if (percent < 0f) {
            percent = 0f;
        }
        if (percent > 1f) {
            percent = 1f;
        }
        int last = path.Length - 1;
        float total = 0f;
        for (int i = 0; i < last; i++) {
            total += Distance(path[i], path[i + 1]);
        }
        // Walks the segments to the one holding the fraction, then the fraction within it.
        float along = percent * total;
        int seg = 0;
        float t = 0f;
        for (; seg < last; seg++) {
            float len = Distance(path[seg], path[seg + 1]);
            if (along <= len || seg == last - 1) {
                t = len > 0f ? System.Math.Min(along / len, 1f) : 0f;
                break;
            }
            along -= len;
        }
        Vector3 p1 = path[seg];
        Vector3 p2 = path[seg + 1];
        // The ends are extended by mirroring the neighbour node.
        Vector3 p0 = seg > 0 ? path[seg - 1] : Mirror(p1, p2);
        Vector3 p3 = seg + 2 <= last ? path[seg + 2] : Mirror(p2, p1);
        return new Vector3(CatmullRom(p0.x, p1.x, p2.x, p3.x, t),
                           CatmullRom(p0.y, p1.y, p2.y, p3.y, t),
                           CatmullRom(p0.z, p1.z, p2.z, p3.z, t));
    }

    public static void PutOnPath(Transform target, Vector3[] path, float percent) {
        target.position = PointOnPath(path, percent);
    }

    static float CatmullRom(float p0, float p1, float p2, float p3, float t) {
        float t2 = t * t;
        float t3 = t2 * t;
        return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
    }

    static Vector3 Mirror(Vector3 p, Vector3 other) {
        return new Vector3(2f * p.x - other.x, 2f * p.y - other.y, 2f * p.z - other.z);
    }

    static float Distance(Vector3 a, Vector3 b) {
        float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
        return (float)System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
    }
}
