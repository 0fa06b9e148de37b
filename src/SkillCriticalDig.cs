/*
 * Start and Update are empty, so this component does nothing.
 */
using UnityEngine;

public class SkillCriticalDig : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
