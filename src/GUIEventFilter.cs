/*
 * Renders Child only when the current IMGUI event's type is in allowedTypes, so an empty list
 * hides the child entirely.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GUIEventFilter : GUIComponent
{

    public GUIComponent Child { get; set; }

    public List<EventType> allowedTypes;

    public GUIEventFilter()
    {
        this.allowedTypes = new List<EventType>();
    }

    public override void Render()
    {
        if (this.allowedTypes.Contains(Event.current.type))
        {
            Child.Render();
        }
    }
}
