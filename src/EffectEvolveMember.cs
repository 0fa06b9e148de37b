/*
 * Plays a member hire or level-up animation from one shared instance, which Start stores and
 * hides. Show picks the animation by zero-padded id, so id 7 gives "new-007" when hiring and
 * "lvup-007" otherwise, then activates and restarts it.
 */
using UnityEngine;
using Spine.Unity;

public class EffectEvolveMember : MonoBehaviour
{
    public static EffectEvolveMember instance;
    public SkeletonAnimation ani;

    void Awake()
    {
    }

    void Start()
    {
        instance = this;
        gameObject.SetActive(false);
        ani = this.gameObject.GetComponent<SkeletonAnimation>();
    }

    public void Show(int id, bool hire)
    {
        string nameAni = "";
        if(hire)
        {
            nameAni = "new-" + string.Format("{0:000}", id);
        }
        else
        {
            nameAni = "lvup-" + string.Format("{0:000}", id);
        }
        gameObject.SetActive(true);
        ani.AnimationName = nameAni;
        ani.Reset();
    }
}
