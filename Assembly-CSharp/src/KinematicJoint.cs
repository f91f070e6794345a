/*
 * Joint marker that records its selection in IsSelected; selecting tints its images translucent
 * dark green through the ImagedCS base, and unselecting restores the base colours.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using UnityEngine;
using static Assets.Scripts.Common.PublicConstants;

public class KinematicJoint : ImagedCS
{
    private Color SelectedColor = new Color(10F / 255, 90F / 255, 10F / 255, 100F / 255);
    public bool IsSelected { get; private set; }
    
    public void Select()
    {
        IsSelected = true;
        ChangeImagesColor(SelectedColor);
    }

    public void UnSelect()
    {
        IsSelected = false;
        ResetImagesColors();
    }
}
