/*
 * Holds a translation, an Euler rotation in degrees and a scale, and caches their combined TRS
 * matrix, recomputing it only when a setter gets a different value. PushGUIMatrix saves GUI.matrix
 * on a stack and multiplies this matrix onto it, and PopGUIMatrix restores the last saved one.
 * Each push therefore needs a matching pop, and nested pushes unwind in reverse order. Render
 * wraps Child in such a pair.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUITransform : GUIComponent
{

    public GUIComponent Child { get; set; }

    public Vector3 Position
    {
        get
        {
            return position;
        }
        set
        {
            if (position != value)
            {
                position = value;
                UpdateTRS();
            }
        }
    }

    public Vector3 Rotate
    {
        get
        {
            return rotate;
        }
        set
        {
            if (rotate != value)
            {
                rotate = value;
                UpdateTRS();
            }
        }
    }

    public Vector3 Scale
    {
        get
        {
            return scale;
        }
        set
        {
            if (scale != value)
            {
                scale = value;
                UpdateTRS();
            }
        }
    }

    private Vector3 position;

    private Vector3 rotate;

    private Vector3 scale = Vector3.one;

    private Matrix4x4 matrix = Matrix4x4.identity;

    private List<Matrix4x4> oldMatrixStack = new List<Matrix4x4>();

    public GUITransform()
    {
        Scale = Vector3.one;
    }

    public void PushGUIMatrix()
    {
        Matrix4x4 parentMatrix = GUI.matrix;
        this.oldMatrixStack.Add(parentMatrix);
        // Putting the parent on the left makes this transform apply inside the parent's space,
        // e.g. within an already scaled screen transform.
        GUI.matrix = parentMatrix * this.matrix;
    }

    public void PopGUIMatrix()
    {
        GUI.matrix = this.oldMatrixStack[this.oldMatrixStack.Count - 1];
        this.oldMatrixStack.RemoveAt(this.oldMatrixStack.Count - 1);
    }

    public override void Render()
    {
        PushGUIMatrix();
        Child.Render();
        PopGUIMatrix();
    }

    private void UpdateTRS()
    {
        this.matrix = Matrix4x4.TRS(this.position, Quaternion.Euler(this.rotate), this.scale);
    }
}
