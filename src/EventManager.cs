/*
 * Routes notifications from senders to IListener objects grouped by EVENT_TYPE, through one
 * instance that survives scene loads. Listeners register with AddListener, PostNotification calls
 * each registered entry's OnEvent in list order, and after a level loads RemoveRedundacies drops
 * entries that now equal null.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventManager : MonoBehaviour {
    private static EventManager instance;
    public static EventManager Instance {
        get {
            return instance;
        }
        set {
        }
    }
    private void Awake() {
        // The first instance to wake is kept, and any later copy removes only its own component.
        if(instance==null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }else {
            DestroyImmediate(this);
        }
    }
    Dictionary<EVENT_TYPE, List<IListener>> Listeners = new Dictionary<EVENT_TYPE, List<IListener>>();

    /// <summary>
    /// Duplicates are not checked, so a listener added twice receives each event twice.
    /// </summary>
    public void AddListener(EVENT_TYPE Event_Type, IListener Listener) {
        List<IListener> ListenList = null;
        if (Listeners.TryGetValue(Event_Type, out ListenList)) {
            ListenList.Add(Listener);
            return;
        }

        ListenList = new List<IListener>();
        ListenList.Add(Listener);
        Listeners.Add(Event_Type, ListenList);
    }

    public void PostNotification(EVENT_TYPE Event_Type, Component Sender, object Param = null) {
        List<IListener> ListenList = null;
        if (!Listeners.TryGetValue(Event_Type, out ListenList))
            return ;

        for (int i = 0; i < ListenList.Count; i++) {
            if (!ListenList[i].Equals(null))
                ListenList[i].OnEvent(Event_Type, Sender, Param);
        }
    }

    public void RemoveEvent(EVENT_TYPE Event_Type) {
        Listeners.Remove(Event_Type);
    }

    public void RemoveRedundacies() {
        Dictionary<EVENT_TYPE, List<IListener>> new_Listeners = new Dictionary<EVENT_TYPE, List<IListener>>();

        foreach (KeyValuePair<EVENT_TYPE, List<IListener>> Item in Listeners) {

            // Iterates backward so that RemoveAt never shifts an entry that has not yet been
            // checked.
            for (int i = Item.Value.Count - 1; i >= 0; i--) {
                if (Item.Value[i].Equals(null))
                    Item.Value.RemoveAt(i);
            }

            // Event types whose lists end up empty are left out of the rebuilt dictionary.
            if (Item.Value.Count > 0)
                new_Listeners.Add(Item.Key, Item.Value);
        }

        Listeners = new_Listeners;
    }

    void OnLevelWasLoaded(int level) {
        Debug.Log("screen change");
        RemoveRedundacies();
    }
}
