/*
 * Switches between two objects on each Change call and shows the elapsed seconds in txt1 every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class test1 : MonoBehaviour
{
    public GameObject go1;
    public GameObject go2;
    public Text txt1;
    float x = 0;

    bool isShowTap1 = true;
    // Use this for initialization
    void Start()
    {

    }

    public void Change()
    {
        // isShowTap1 starts true, so the first call shows go2 and hides go1.
        isShowTap1 = !isShowTap1;
        if (isShowTap1)
        {
            go1.SetActive(true);
            go2.SetActive(false);
        }
        else
        {
            go2.SetActive(true);
            go1.SetActive(false);
        }


    }
    // Update is called once per frame
    void Update()
    {
        x += Time.deltaTime;
        txt1.text = x.ToString();
    }
}
