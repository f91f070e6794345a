/*
 * Draws a snap arc as a line strip through arc points that are precomputed at Init, with a center
 * marker. Show sets the line width from LinesWidthContext and scales one marker sphere. DrawVisual
 * places the geometry only once per presenter. Hide turns the marker off and clears the remembered
 * nearest point.
 */
using Assets.Scripts.Model.SnapObjects;
using TMPro;
using UnityEngine;

public class SnapArcPresenter : SnapObjectPresenter
{
   public SnapArc SnapArc => (SnapArc)SnapObject;
   
   public LineRenderer LineRenderer;

   public GameObject Center;
   
   public GameObject Start;
   
   public GameObject End;

   private Vector3[] StoredArcPoint;
   
   public override void Init(ISnapObject snapObject)
   {
      base.Init(snapObject);

      // The arc is sampled once here with 20 as the segment argument, and DrawVisual reuses the
      // stored points.
      StoredArcPoint = SnapArc.GenerateArcSegments(20);
   }

   public override void Show()
   {
      base.Show();

      // The width is read again on every Show, so a changed scaled width applies the next time the
      // arc is shown.
      LineRenderer.startWidth = LinesWidthContext.Instance.ScaledSnapLineWidth;
      LineRenderer.endWidth = LinesWidthContext.Instance.ScaledSnapLineWidth;
      
      // If a nearest point is remembered, that sphere is shown. Otherwise the center marker is
      // shown.
      if (LastNearestPoint)
      {
         LastNearestPoint.GetComponent<SphereAutoScaler>().ChangeSphereRadius(true);
         LastNearestPoint.SetActive(true);
      }
      else
      {
         Center.GetComponent<SphereAutoScaler>().ChangeSphereRadius(true);
         Center.SetActive(true);
      }
   }

   public override void Hide()
   {
      base.Hide();

      LastNearestPoint = null;
      
      Center.SetActive(false);
   }

   private GameObject LastNearestPoint;

   public override void DrawVisual()
   {
      // Geometry is placed only once. Later Show calls skip this.
      if (IsDrawed)
      {
         return;
      }

      base.DrawVisual();
      
      Center.transform.localPosition = SnapArc.Center;

      // A null or empty sample array leaves the LineRenderer positions unchanged.
      if (StoredArcPoint != null && StoredArcPoint.Length > 0)
      {
         LineRenderer.positionCount = StoredArcPoint.Length;
         LineRenderer.SetPositions(StoredArcPoint);
      }
      
      IsDrawed = true;
   }
}
