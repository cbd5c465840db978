/*
 * Keeps a list of components for each notification name. PostNotification sends that name as a
 * message to each one, so an observer must have a method named exactly like the notification, as
 * CannonController has SetCannoTexture. The shared instance is created on first use of
 * DefaultCenter.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named notifications between components: a post calls the method of that name on every
/// observer registered for it. Destroyed observers are dropped.
/// </summary>
public class NotificationCenter
{
    private static NotificationCenter defaultCenter;
    private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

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

    public void AddObserver(Component observer, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            list = new List<Component>();
            observers[name] = list;
        }
        // Registering the same component twice for a name keeps one entry, so it is called once
        // per post.
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }

    public void PostNotification(Component sender, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            return;
        }
        // Unity's == reports destroyed components as null, so observers whose objects were
        // destroyed are removed here.
        list.RemoveAll(observer => observer == null);
        // Iterates a copy, so an observer that registers during the post does not disturb the
        // loop.
        foreach (Component observer in list.ToArray())
        {
            // SendMessage reaches every script on the observer's GameObject, and
            // DontRequireReceiver turns a missing method into a no-op.
            observer.SendMessage(name, SendMessageOptions.DontRequireReceiver);
        }
    }
}
