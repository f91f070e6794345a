/*
 * Draws a snap line as a two-point LineRenderer with start, end and center marker spheres. The
 * positions are placed once in DrawVisual. Show refreshes the line width and marker scale on every
 * call, and Hide deactivates all three markers.
 */
using Assets.Scripts.Model.SnapObjects;
using TMPro;
using UnityEngine;

public class SnapLinePresenter : SnapObjectPresenter
{
   public SnapLine SnapLine => (SnapLine) SnapObject;

   public LineRenderer LineRenderer;

   public GameObject Start;
   
   public GameObject End;

   public GameObject Center;
   
   public override void Init(ISnapObject snapObject)
   {
      base.Init(snapObject);
   }

   public override void Show()
   {
      base.Show();

      // The width is read from LinesWidthContext on every Show, so changes to it apply when the
      // line is shown again.
      LineRenderer.startWidth = LinesWidthContext.Instance.ScaledSnapLineWidth;
      LineRenderer.endWidth = LinesWidthContext.Instance.ScaledSnapLineWidth;
      
      // If a nearest point is remembered, only that marker is shown. Otherwise all three markers
      // are scaled and activated.
      if (LastNearestPoint)
      {
         LastNearestPoint.GetComponent<SphereAutoScaler>().ChangeSphereRadius(true);
         LastNearestPoint.SetActive(true);
      }
      else
      {
         Start.GetComponent<SphereAutoScaler>().ChangeSphereRadius(true);
         End.GetComponent<SphereAutoScaler>().ChangeSphereRadius(true);
         Center.GetComponent<SphereAutoScaler>().ChangeSphereRadius(true);
      
         Start.SetActive(true);
         End.SetActive(true);
         Center.SetActive(true);
      }
   }

   public override void Hide()
   {
      base.Hide();

      LastNearestPoint = null;
      
      Start.SetActive(false);
      End.SetActive(false);
      Center.SetActive(false);
   }

   private GameObject LastNearestPoint;

   /// <summary>
   /// The IsDrawed guard makes this run once, because the line geometry does not change after Init.
   /// </summary>
   public override void DrawVisual()
   {
      if (IsDrawed)
      {
         return;
      }

      base.DrawVisual();
      
      // Start and End are used both as line vertices and as marker local positions, so the markers
      // sit exactly on the drawn segment.
      LineRenderer.positionCount = 2;
      LineRenderer.SetPosition(0, SnapLine.Start);
      LineRenderer.SetPosition(1, SnapLine.End);

      Start.transform.localPosition = SnapLine.Start;
      End.transform.localPosition = SnapLine.End;

      Center.transform.localPosition = SnapLine.Center;
      
      IsDrawed = true;
   }
}
