/*
 * A process-wide message hub. Components register under a name, and posting that name calls the
 * method of the same name on each observer's GameObject through SendMessage, passing a
 * Notification with sender, name and optional data. Posting a name nobody registered does nothing,
 * and destroyed observers are removed as posts reach them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NotificationCenter
{
    static NotificationCenter defaultCenter;
    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                defaultCenter = new NotificationCenter();
            }
            return defaultCenter;
        }
    }

    Dictionary<string, List<Component>> notifications = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        if (!notifications.ContainsKey(name))
        {
            notifications[name] = new List<Component>();
        }
        // A repeated registration is ignored, so each post reaches a component only once.
        if (!notifications[name].Contains(observer))
        {
            notifications[name].Add(observer);
        }
    }

    public void PostNotification(Component sender, string name)
    {
        PostNotification(sender, name, null);
    }

    public void PostNotification(Component sender, string name, Hashtable data)
    {
        List<Component> observers;
        if (!notifications.TryGetValue(name, out observers))
        {
            return;
        }
        Notification note = new Notification(sender, name, data);
        // A copy is iterated, so removing observers, or handlers registering new ones, leaves the
        // loop intact.
        foreach (Component observer in observers.ToArray())
        {
            if (observer == null)
            {
                observers.Remove(observer);
            }
            else
            {
                // SendMessage calls the method on every component of that GameObject that has it,
                // not only on the observer.
                observer.gameObject.SendMessage(name, note);
            }
        }
    }

    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;

        public Notification(Component sender, string name, Hashtable data)
        {
            this.sender = sender;
            this.name = name;
            this.data = data;
        }
    }
}
