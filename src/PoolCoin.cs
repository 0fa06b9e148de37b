/*
 * Keeps reusable pools of two coin, two ruby and two iron pickup variants, so objects are
 * activated and deactivated rather than created each time. Awake fills every pool, the Get methods
 * hand out an idle object or grow the pool, and a RETURN_GAME event deactivates everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolCoin : MonoBehaviour, IListener
{
	public GameObject coin;
	public GameObject coin1;
    public GameObject Ruby, Ruby1;
    public GameObject Iron, Iron1;
	
	private int d =0;
	
	List<GameObject> lst= new List<GameObject>();
	List<GameObject> lst1= new List<GameObject>();
    List<GameObject> lstCoin = new List<GameObject>();
	
	List<GameObject> lstRuby= new List<GameObject>();
	List<GameObject> lstRuby1= new List<GameObject>();
    
	List<GameObject> lstIron= new List<GameObject>();
	List<GameObject> lstIron1= new List<GameObject>();
    public static PoolCoin staticScripts;
	
	/// <summary>
	/// Seeds each of the six pools with three inactive instances. They stay inactive until a caller
	/// takes one from a Get method and activates it.
	/// </summary>
	void Awake(){
		for (int i=0; i< 3; i++)
		{
			GameObject ob= Instantiate(coin);
			ob.SetActive(false);
			lst.Add (ob);

			GameObject ob1= Instantiate(coin1);
			ob1.SetActive(false);
			lst1.Add (ob1);

			GameObject ob2= Instantiate(Ruby);
			ob2.SetActive(false);
			lstRuby.Add (ob2);
			
			GameObject ob3= Instantiate(Ruby1);
			ob3.SetActive(false);
			lstRuby1.Add (ob3);
			
			GameObject ob4= Instantiate(Iron);
			ob4.SetActive(false);
			lstIron.Add (ob4);
			
			GameObject ob5= Instantiate(Iron1);
			ob5.SetActive(false);
			lstIron1.Add (ob5);
		}
	}

	
	/// <summary>
	/// Returns the first iron object that is inactive in the hierarchy, so one whose parent is
	/// inactive also counts as free. If none is free, a new inactive instance is added to the pool
	/// and returned. The other getters except GetCoin follow this same pattern.
	/// </summary>
	public GameObject GetIron()
	{
		foreach (GameObject ob in lstIron)
		{
			if (!ob.activeInHierarchy)
			{

				return ob;
			}
		}
		GameObject ob1= Instantiate(Iron);
		ob1.SetActive(false);
		lstIron.Add (ob1);
		return ob1;
	}
	public GameObject GetIron1()
	{
		foreach (GameObject ob in lstIron1)
		{
			if (!ob.activeInHierarchy)
			{
				return ob;
			}
		}
		GameObject ob1= Instantiate(Iron1);
		ob1.SetActive(false);
		lstIron1.Add (ob1);
		return ob1;
	}

	public GameObject GetRuby()
	{
		foreach (GameObject ob in lstRuby)
		{
			if (!ob.activeInHierarchy)
			{
				
				return ob;
			}
		}
		GameObject ob1= Instantiate(Ruby);
		ob1.SetActive(false);
		lstRuby.Add (ob1);
		return ob1;
	}
	public GameObject GetRuby1()
	{
		foreach (GameObject ob in lstRuby1)
		{
			if (!ob.activeInHierarchy)
			{
				return ob;
			}
		}
		GameObject ob1= Instantiate(Ruby1);
		ob1.SetActive(false);
		lstRuby1.Add (ob1);
		return ob1;
	}
	public GameObject GetCoin()
	{
		foreach (GameObject ob in lst)
		{
			if (!ob.activeInHierarchy)
			{
				return ob;
			}
		}
        // The main coin pool grows only while it holds fewer than 15 objects, counting the three
        // from Awake. Past that, an active coin is recycled instead.
        if (lst.Count < 15)
        {
            GameObject obg = Instantiate(coin);
            obg.SetActive(false);
            lst.Add(obg);
            lstCoin.Add(obg);
            return obg;
        }
        else
        {
            // Prefers a coin whose Col1 flag is set, calling its GetCoin before handing it back.
            foreach (GameObject ob in lst)
            {
                CoinScripts c = ob.GetComponent<CoinScripts>();
                if (c.Col1)
                {
                    c.GetCoin();
                    return ob;
                }
            }
            // With no such coin, the first coin in the list is taken. Every call at the cap then
            // reuses that same object until some coin becomes inactive.
            GameObject objEnd = null;
            foreach (GameObject ob in lst)
            {
                CoinScripts c = ob.GetComponent<CoinScripts>();
                c.GetCoin();
                objEnd = ob;
                break;
            }
            return objEnd;
        }
       
		
	}
	public GameObject GetCoin1()
	{
		foreach (GameObject ob in lst1)
		{
			if (!ob.activeInHierarchy)
			{
				return ob;
			}
		}
		GameObject ob1= Instantiate(coin1);
		ob1.SetActive(false);
		lst1.Add (ob1);
		return ob1;
	}
    /// <summary>
    /// Deactivates every pooled object of all six kinds, so all of them are free for the next
    /// round.
    /// </summary>
    public void ReturnGame()
    {
        foreach (GameObject ob in lst)
        {
            ob.SetActive(false);
        }
        foreach (GameObject ob in lst1)
        {
            ob.SetActive(false);

        }
        foreach (GameObject ob in lstRuby)
        {
            ob.SetActive(false);
        }
        foreach (GameObject ob in lstRuby1)
        {
            ob.SetActive(false);

        }
        foreach (GameObject ob in lstIron)
        {
            ob.SetActive(false);
        }
        foreach (GameObject ob in lstIron1)
        {
            ob.SetActive(false);

        }

    }
    // Use this for initialization
    void Start()
    {
        // The static reference is set in Start, so it is null for any code that runs before this
        // object's Start.
        staticScripts = this;
        EventManager.Instance.AddListener(EVENT_TYPE.RETURN_GAME, this);
    }
    public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Pram = null)
    {
        switch (Event_Type)
        {
            case EVENT_TYPE.RETURN_GAME:
                ReturnGame();
                break;
        }
    }
}
