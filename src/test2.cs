using UnityEngine;

public class test12345 : MonoBehaviour
{
    public UnityEngine.UI.ScrollRect scroRect;
    public UnityEngine.UI.VerticalLayoutGroup group;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


}

/// <summary>
/// Needs a Canvas on the same object. The "character" sorting layer must exist in the project
/// settings.
/// </summary>
public class test2 : MonoBehaviour
{

    Canvas render;
    void Start()
    {
        render = this.gameObject.GetComponent<Canvas>();
        render.sortingLayerName = "character";
        render.sortingOrder = 2;
    }

}
