/*
 * Pools tap, dust, level-up, hero dig and boss destruction effects plus floating text, reusing
 * inactive instances and instantiating more when all are in use. Most objects are handed out
 * inactive, and the caller activates and positions them.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolEffectTap : MonoBehaviour
{
	public GameObject effectLvUp;
	public GameObject effectTap;
	public GameObject effectHeroDig;
	public GameObject effectDust;
	public GameObject effectDestroyBoss;
	public GameObject text;
	public GameObject Canvas;
    public GameObject ParentLvUp;
    public static PoolEffectTap staticScripts;
	
	List<GameObject> lst= new List<GameObject>();
	List<GameObject> lstdust= new List<GameObject>();
    List<GameObject> lstDestroyBoss = new List<GameObject>();
	List<GameObject> lstText = new List<GameObject>();
	List<GameObject> lstEffectLvUp = new List<GameObject>();
	List<GameObject> lstEffectHeroDig = new List<GameObject>();
	
	void Awake()
    {
		// Creates three inactive instances of each kind. The text copies are parented to Canvas
		// with their scale reset, because assigning a parent keeps the world scale.
		for (int i=0; i< 3; i++)
        {
			GameObject ob= Instantiate(effectTap);
			ob.SetActive(false);
			GameObject ob1= Instantiate(effectDust);
			ob1.SetActive(false);
            //text cost
			GameObject ob2= Instantiate(text);
			ob2.SetActive(false);
			GameObject ob3= Instantiate(effectLvUp);
			ob3.SetActive(false);
			GameObject ob4= Instantiate(effectDestroyBoss);
			ob4.SetActive(false);
            lstDestroyBoss.Add(ob4);
			
			ob2.transform.parent = Canvas.transform;
			ob2.transform.localScale = Vector3.one;
			lst.Add(ob);
			lstdust.Add(ob1);
			lstEffectLvUp.Add(ob3);
			
			GameObject ob5= Instantiate(effectHeroDig);
			ob5.SetActive(false);
			lstEffectHeroDig.Add(ob5);
		}
	}
	
	/// <summary>
	/// Checks activeSelf, so an object counts as free by its own flag alone, regardless of its
	/// parents. A new text object is parented to Canvas but not deactivated, so it keeps the
	/// prefab's active state.
	/// </summary>
	public GameObject GetText()
	{
		foreach (GameObject ob in lstText)
		{
			if (!ob.activeSelf)
			{
				return ob;
			}
		}
		GameObject ob1= Instantiate(text);
		ob1.transform.parent = Canvas.transform;
		ob1.transform.localScale = Vector3.one;
		lstText.Add (ob1);
		return ob1;
	}
	
	public GameObject GetEffectLvUp()
	{
		foreach (GameObject ob in lstEffectLvUp)
		{
			if (!ob.activeSelf)
			{
				return ob;
			}
		}
		GameObject ob1= Instantiate(effectLvUp);
		ob1.SetActive(false);
		lstEffectLvUp.Add (ob1);
		return ob1;
	}
	
	public GameObject GetEffectTap()
	{
		foreach (GameObject ob in lst)
		{
			if (!ob.activeSelf)
			{
				return ob;
			}
		}
		GameObject ob1= Instantiate(effectTap);
		ob1.SetActive(false);
		lst.Add (ob1);
		return ob1;
	}
	
	public GameObject GetEffectHeroDig()
	{
		foreach (GameObject ob in lstEffectHeroDig)
		{
			if (!ob.activeSelf)
			{
				return ob;
			}
		}
		GameObject ob1= Instantiate(effectHeroDig);
		ob1.SetActive(false);
		lstEffectHeroDig.Add (ob1);
		return ob1;
	}
	
	public GameObject GetEffectDust()
	{
		foreach (GameObject ob in lstdust)
		{
			if (!ob.activeSelf)
			{
				return ob;
			}
		}
		GameObject ob1= Instantiate(effectDust);
		ob1.SetActive(false);
		lstdust.Add (ob1);
		return ob1;
	}
    public GameObject GetEffectDestroyBoss()
    {
        foreach (GameObject ob in lstDestroyBoss)
        {
            if (!ob.activeSelf)
            {
                return ob;
            }
        }
        GameObject ob1 = Instantiate(effectDestroyBoss);
        ob1.SetActive(false);
        lstDestroyBoss.Add(ob1);
        return ob1;
    }
	
	// Use this for initialization
	void Start()
	{
		// Assigned in Start, so other scripts' Awake code sees no instance yet.
		staticScripts = this;
	}
}
