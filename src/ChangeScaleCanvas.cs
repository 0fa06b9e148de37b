using UnityEngine;
using UnityEngine.UI;

public class ChangeScaleCanvas : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        // Runs in Awake so the ratio is set before other Start methods; same formula as
        // ChangScaleCanvas1.
        float t = Camera.main.aspect * 1.25f / 0.6666667f;
        gameObject.GetComponent<AspectRatioFitter>().aspectRatio = t;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
