/*
 * Start and Update are empty, so this component does nothing.
 */
using UnityEngine;

public class SkillMultipleDig : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
