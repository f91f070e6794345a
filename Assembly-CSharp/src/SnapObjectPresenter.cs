/*
 * Base presenter for one snap object. Init stores the object, and Mode is derived from its runtime
 * type. Show activates the GameObject and calls DrawVisual. Subclasses override DrawVisual with an
 * IsDrawed guard so their geometry is placed only once. Hide only deactivates the object.
 */
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Extensions;
using Assets.Scripts.Model.SnapObjects;
using TMPro;
using Unity.VectorGraphics;
using UnityEngine;
using Random = UnityEngine.Random;

public class SnapObjectPresenter : MonoBehaviour
{
    public enum SnapMode
    {
        UnSet,
        Point,
        Line,
        Arc
    }

    /// <summary>
    /// Resolves the mode from the type of SnapObject. UnSet means no object, or a type other than
    /// the three listed.
    /// </summary>
    public SnapMode Mode
    {
        get
        {
            var mode = SnapMode.UnSet;

            if (SnapObject is SnapPoint)
            {
                mode = SnapMode.Point;
            }
            else if (SnapObject is SnapLine)
            {
                mode = SnapMode.Line;
            }
            else if (SnapObject is SnapArc)
            {
                mode = SnapMode.Arc;
            }

            return mode;
        }
    }

    public ISnapObject SnapObject
    {
        get;
        private set;
    }

    /// <summary>
    /// Subclasses set this after placing their geometry so DrawVisual does nothing on later Show
    /// calls.
    /// </summary>
    protected bool IsDrawed;
    
    public virtual void Init(ISnapObject snapObject)
    {
        SnapObject = snapObject;
    }

    /// <summary>
    /// Activation happens before drawing, so DrawVisual works on an active object.
    /// </summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
        
        DrawVisual();
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public virtual void DrawVisual()
    {
        
    }
}
