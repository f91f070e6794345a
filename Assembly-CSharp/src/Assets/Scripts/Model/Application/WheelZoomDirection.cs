/*
 * Whether scrolling the mouse wheel down zooms in or out.
 */
using Assets.Scripts.Controller.Context;
using UnityEngine;

namespace Assets.Scripts.Model.Application
{
    public enum WheelZoomDirection
    {
        ScrollDownZoomIn,
        ScrollDownZoomOut
    }
}
