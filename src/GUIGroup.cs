/*
 * Keeps an ordered list of child components and renders them in list order, so later entries draw
 * over earlier ones. Duplicates are allowed, and Remove drops only the first match.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GUIGroup : GUIComponent
{

    private List<GUIComponent> components = new List<GUIComponent>();

    public GUIGroup()
    {
    }

    public void Add(GUIComponent c)
    {
        this.components.Add(c);
    }

    public void Insert(int index, GUIComponent c)
    {
        this.components.Insert(index, c);
    }

    public bool Remove(GUIComponent c)
    {
        return this.components.Remove(c);
    }

    /// <summary>
    /// Hands out the live list rather than a copy, so adding or removing while a foreach runs over
    /// it throws.
    /// </summary>
    public IEnumerable GetIterator()
    {
        return this.components;
    }

    public bool Contains(GUIComponent c)
    {
        return this.components.Contains(c);
    }

    public void Clear()
    {
        this.components.Clear();
    }

    public override void Render()
    {
        foreach (GUIComponent component in this.components)
        {
            component.Render();
        }
    }
}
