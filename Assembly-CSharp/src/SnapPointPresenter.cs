/*
 * Shows a single snap point by moving its own transform to the point's position. The sphere is
 * rescaled before each activation.
 */
using Assets.Scripts.Model.SnapObjects;
using TMPro;
using UnityEngine;

public class SnapPointPresenter : SnapObjectPresenter
{
   public SnapPoint SnapPoint => (SnapPoint) SnapObject;
   
   public override void Init(ISnapObject snapObject)
   {
      base.Init(snapObject);
   }

   public override void Show()
   {
      // The sphere radius is refreshed before base.Show activates the object and draws it.
      GetComponent<SphereAutoScaler>().ChangeSphereRadius(true);
      
      base.Show();
   }
   
   public override void DrawVisual()
   {
      if (IsDrawed)
      {
         return;
      }

      base.DrawVisual();

      // The local position is relative to the pivot the presenter was instantiated under.
      transform.localPosition = SnapPoint.Position;

      IsDrawed = true;
   }
}
