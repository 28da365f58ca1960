/*
 * IsScreenSizeChanged gives false outside Repaint events; on Repaint it gives false the first time
 * and true on every later call.
 */
using UnityEngine;

public class ScreenSizeListener
{

    private bool initialized;

    public bool IsScreenSizeChanged()
    {
        Event current = Event.current;
        return current != null && current.type == EventType.Repaint && IsScreenSizeChangedUpdate();
    }

    public bool IsScreenSizeChangedUpdate()
    {
        bool result = this.initialized;
        this.initialized = true;
        return result;
    }
}
