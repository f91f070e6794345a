/*
 * Holds one loaded mesh object and the snap geometry that belongs to it. It swaps material copies
 * to change transparency and writes a hover flag into the shaders of image objects. Init stores
 * the snap objects and creates a rotated child pivot. ShowNearSnapPoints filters those objects by
 * mode, facing and screen distance, picks the nearest snap point and draws a limited set through
 * SnapObjectPresenter instances that are created on demand under the pivot. The set drawn last
 * time is kept so the next call can hide it first. RemoveLinks tears down the presenters, the
 * pivot, the mesh components and the material copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Extensions;
using Assets.Scripts.Model.SnapObjects;
using Unity.VectorGraphics;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

public class OSDObjectPresenter : MonoBehaviour
{
   /// <summary>
   /// Assigned by Init; not read anywhere in this class.
   /// </summary>
   public string FileName
   {
      get;
      set;
   }
   
   public MeshFilter MeshFilter;
   
   public MeshRenderer MeshRenderer;
   
   public MeshCollider MeshCollider;

   public GameObject SnapPointsPivot
   {
      get;
      private set;
   }
   
   public SnapPointPresenter SnapPointPresenterPrefab;
   
   public SnapLinePresenter SnapLinePresenterPrefab;
   
   public SnapArcPresenter SnapArcPresenterPrefab;

   /// <summary>
   /// Backing fields for the lazily created material copies. RemoveLinks destroys them.
   /// </summary>
   private Material m_OSDMaterial;
   
   private Material m_OSDTransparentMaterial;

   private Material m_OSDLineMaterial;
   
   /// <summary>
   /// Instantiates a copy of the shared template on first use. Unity's bool test also treats a
   /// destroyed material as missing, so a new copy is made after destruction.
   /// </summary>
   private Material OSDMaterial
   {
      get
      {
         if (!m_OSDMaterial)
         {
            m_OSDMaterial = Instantiate(PrefabsContext.Instance.OSDMaterialPrefab);
         }
         return m_OSDMaterial;
      }
   }
   
   private Material OSDTransparentMaterial
   {
      get
      {
         if (!m_OSDTransparentMaterial)
         {
            m_OSDTransparentMaterial = Instantiate(PrefabsContext.Instance.OSDTransparentMaterialPrefab);
         }
         return m_OSDTransparentMaterial;
      }
   }
   
   private Material OSDLineMaterial
   {
      get
      {
         if (!m_OSDLineMaterial)
         {
            m_OSDLineMaterial = Instantiate(PrefabsContext.Instance.OSDLineMaterialPrefab);
         }
         return m_OSDLineMaterial;
      }
   }

   /// <summary>
   /// Raised from OnTriggerEnter and OnTriggerExit, with this GameObject passed as the first
   /// argument.
   /// </summary>
   public UnityEvent<GameObject, Collider> onTriggerEnter = new UnityEvent<GameObject, Collider>();
   public UnityEvent<GameObject, Collider> onTriggerExit = new UnityEvent<GameObject, Collider>();
   
   /// <summary>
   /// Presenters created by DrawSnapObject and matched to snap objects by reference. They are
   /// reused across calls until ClearAllSnapPoints destroys them.
   /// </summary>
   private List<SnapObjectPresenter> SOVisualObjects = new List<SnapObjectPresenter>();
   
   public List<ISnapObject> SnapObjects
   {
      get;
      private set;
   } = new List<ISnapObject>();

   /// <summary>
   /// Set to true by Init; this class never reads it.
   /// </summary>
   public bool collisionDetectionEnabled
   {
      get;
      set;
   }
   
   private static readonly string ShaderIsMouseMovedProp = "_IsMouseOvered";

   private bool m_IsMouseOvered;
   /// <summary>
   /// Writes 1 or 0 into the hover shader property of the image objects found by
   /// SetFloatValueToShaderProp.
   /// </summary>
   public bool IsMouseOvered
   {
      get
      {
         return m_IsMouseOvered;
      }
      set
      {
         // If the GameObject has been destroyed, the setter returns before storing the value, so
         // the getter keeps reporting the old state.
         if (!gameObject)
         {
            return;
         }

         if (value)
         {
            SetFloatValueToShaderProp(gameObject, ShaderIsMouseMovedProp, 1f);
         }
         else
         {
            SetFloatValueToShaderProp(gameObject, ShaderIsMouseMovedProp, 0f);
         }
         
         m_IsMouseOvered = value;
      }
   }
   
   /// <summary>
   /// Reads the alpha float from the first material only, and falls back to 1 when there is no
   /// renderer or no material.
   /// </summary>
   public float ColorAlpha
   {
      get
      {
         if (!MeshRenderer)
         {
            return 1f;
         }
         
         if (MeshRenderer.materials.Length > 0)
         {
            return MeshRenderer.materials[0].GetFloat(PublicConstants.ColorAlpha);
         }
         
         return 1f;
      }
      set
      {
         // Does the same rebuild as ChangeColorAlphaValue, then reapplies the hover flag. For
         // example, with three materials and a value of 0.5, slots 0 and 1 become new transparent
         // copies with alpha 0.5, and slot 2 stays the same material with its color alpha set to
         // 0.5. Only an exact value of 1 selects the opaque template.
         var StoredMaterials = new List<Material>();

         for(int i = 0; i < MeshRenderer.materials.Length; i++)
         {
            if (i < MeshRenderer.materials.Length - 1) // don't touch last material image material
            {
               var material = Instantiate(value == 1f ? OSDMaterial : OSDTransparentMaterial);

               material.color = MeshRenderer.materials[i].color;
               material.SetFloat(PublicConstants.ColorAlpha, value);
               StoredMaterials.Add(material);
            }
            else if (MeshRenderer.materials[i])
            {
               var mat = MeshRenderer.materials[i];
               mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, value);
               StoredMaterials.Add(mat);
            }
         }
         
         MeshRenderer.materials = StoredMaterials.ToArray();
         // The replaced materials are new copies that lack the hover value written earlier, so the
         // current flag is pushed again.
         IsMouseOvered = m_IsMouseOvered;
      }
   }
   
   private Camera MainCamera;

   public void Start()
   {
      MainCamera = Camera.main;
   }
   
   public void Init(List<ISnapObject> snapObjects, string fileName)
   {
      if (!SnapPointsPivot)
      {
         // The pivot is created only once. Repeated Init calls reuse it and the presenters
         // parented to it.
         SnapPointsPivot = new GameObject(transform.name + "-snap-points-pivot");
         SnapPointsPivot.transform.SetParent(transform, false);
         SnapPointsPivot.transform.localRotation = Quaternion.Euler(90,0,90); // magic, needed for this snapPoint to be only at area pivot object
      }

      FileName = fileName;
      
      SnapObjects = snapObjects;

      collisionDetectionEnabled = true;
   }
   
   /// <summary>
   /// Chooses which snap object types ShowNearSnapPoints considers. The combined modes accept
   /// SnapPoint together with arcs or lines.
   /// </summary>
   public enum SnapMode
   {
      SnapArc,
      SnapArcPoint,
      SnapLinePoint,
      SnapLine,
      SnapPoint,
      All
   }

   /// <summary>
   /// Holds the set drawn by the previous ShowNearSnapPoints call, so that set can be hidden before
   /// the new one is drawn.
   /// </summary>
   private List<ISnapObject> LastVisibleSnapObjects = new List<ISnapObject>();
   
   /// <summary>
   /// Returns true when some candidate lies within searchNearPointDistance. In that case
   /// nearestPoint, nearestPointNormal and nearestPointDist describe the closest one. It also
   /// updates which snap visuals are shown. The out values are reset at the start, so a false
   /// result leaves them at their defaults with the distance at MaxValue.
   /// </summary>
   public bool ShowNearSnapPoints(Vector3 surfaceHitPointCameraCS, float searchNearPointDistance, float drawDistance, out Vector3 nearestPoint, out Vector3 nearestPointNormal, out float nearestPointDist, SnapMode snapMode = SnapMode.All, int drawNearObjectsCount = 2, bool useOnlySnapArcsNormals = false)
   {
      bool foundNearestPoint = false;
      nearestPoint = default;
      nearestPointNormal = default;
      // Starting at MaxValue lets the first candidate within range win. After that a candidate has
      // to be strictly closer, so on a tie the earlier object in SnapObjects is kept.
      nearestPointDist = Single.MaxValue;
      
      try
      {
         // Before Init has run there is no pivot. The call then returns false and leaves the
         // visuals untouched.
         if (!SnapPointsPivot)
         {
            return foundNearestPoint;
         }
         
         var cameraForward = MainCamera.transform.forward; // used to calculate visibility for so.

         var nearestDist = searchNearPointDistance;
         ISnapObject nearestSnapObject = null;
         var preparedSnapObjects = new List<ISnapObject>();

         // Works on a copy, so the filtering below does not change SnapObjects.
         preparedSnapObjects.AddRange(SnapObjects);

         bool CheckMode(ISnapObject snapObj)
         {
            if (snapMode == SnapMode.All)
            {
               return true;
            }

            switch (snapMode)
            {
               case SnapMode.SnapArc:
                  return snapObj is SnapArc;
               case SnapMode.SnapArcPoint:
                  return snapObj is SnapArc || snapObj is SnapPoint;
               case SnapMode.SnapLine:
                  return snapObj is SnapLine;
               case SnapMode.SnapLinePoint:
                  return snapObj is SnapLine || snapObj is SnapPoint;
               case SnapMode.SnapPoint:
                  return snapObj is SnapPoint;
               case SnapMode.All:
                  return true;
               default:
                  return false;
            }
         }

         // The pivot matrix, the camera clip matrix and the pixel rect are computed once here and
         // passed to every distance query.
         var imageMatrix = SnapPointsPivot.transform.localToWorldMatrix;
         var cameraWorldToClip = MainCamera.projectionMatrix * MainCamera.worldToCameraMatrix;
         var cameraPixelRect = MainCamera.pixelRect;

         // Removes a candidate if its type fails the mode check, if it is a non-arc whose world
         // normal is more than 90 degrees from the camera forward vector, or if its visual lies
         // farther than drawDistance from the hit point.
         preparedSnapObjects.RemoveAll((so =>
                                                    {
                                                       if (!CheckMode(so))
                                                       {
                                                          return true;
                                                       }

                                                       // snapArc has no normal, we just ignore visibility calcs
                                                       if (!(so is SnapArc))
                                                       {
                                                          // The center normal is turned into a world direction
                                                          // through the pivot's world rotation, which already
                                                          // holds the object rotation, then compared with the
                                                          // camera forward vector.
                                                          var fromCamToSnapCSDir = Quaternion.LookRotation(so.GetCenterNormal(), Vector3.forward) * Vector3.forward;
                                                          var fromCamToSnapDir = SnapPointsPivot.transform.rotation * fromCamToSnapCSDir;
                                                          
                                                          if (Vector3.Angle(cameraForward, fromCamToSnapDir) > 90)
                                                          {
                                                             return true;
                                                          }
                                                       }
                                                       
                                                       return so.GetDistanceToVisualObject(imageMatrix, cameraWorldToClip, cameraPixelRect, surfaceHitPointCameraCS) > drawDistance;
                                                    }));

         foreach (var snapObj in preparedSnapObjects)
         {
            var distToSnapObj = snapObj.GetDistanceToNearSnapPoint(imageMatrix, cameraWorldToClip, cameraPixelRect, surfaceHitPointCameraCS, out var nearestPointCameraWS, out var nearestPointNormalCameraWS);
            // A candidate must fall within searchNearPointDistance and also beat the best distance
            // found so far.
            if (distToSnapObj <= nearestDist && distToSnapObj < nearestPointDist)
            {
               nearestPointDist = distToSnapObj;
               nearestPoint = nearestPointCameraWS; // needed for click
               nearestPointNormal = nearestPointNormalCameraWS;
               
               // With this flag set, a point or line still wins by distance but reports a zero
               // normal. Only arcs supply a normal.
               if (useOnlySnapArcsNormals)
               {
                  if (!(snapObj is SnapArc))
                     nearestPointNormal = Vector3.zero;
               }

               nearestSnapObject = snapObj;
               foundNearestPoint = true;
            }
         }

         // Keeps the first drawNearObjectsCount survivors in SnapObjects order plus the nearest
         // one. The list is not sorted by distance. Example: with count 2, candidates [A,B,C,D,E]
         // and nearest C, the steps give [A,B,D,E], then [A,B], then [A,B,C], so up to count+1
         // objects are drawn.
         if (drawNearObjectsCount > 0)
         {
            if(nearestSnapObject != null)
               preparedSnapObjects.Remove(nearestSnapObject);

            if (preparedSnapObjects.Count > drawNearObjectsCount)
            {
               preparedSnapObjects.RemoveRange(drawNearObjectsCount, preparedSnapObjects.Count - drawNearObjectsCount);
            }

            if(nearestSnapObject != null)
               preparedSnapObjects.Add(nearestSnapObject);
         }
         else
         {
            // Filter all non nearest point.
            preparedSnapObjects.RemoveAll((o => o != nearestSnapObject));
         }

         // Hiding runs before drawing, so an object in both sets is hidden and then shown again.
         // Reversing the order would leave those objects hidden.
         foreach (var so in LastVisibleSnapObjects)
         {
            HideSnapObject(so);
         }

         foreach (var so in preparedSnapObjects)
         {
            DrawSnapObject(so);
         }
         
         LastVisibleSnapObjects.Clear();
         LastVisibleSnapObjects.AddRange(preparedSnapObjects);
      }
      catch (Exception e)
      {
         // Errors are logged and not rethrown; the result found up to that point is still
         // returned.
         MLogger.Error(e);
      }

      return foundNearestPoint;
   }

   /// <summary>
   /// Reuses the cached presenter for this snap object if there is one. Otherwise it instantiates
   /// the prefab that matches the object's type under the pivot and caches it. Show then activates
   /// it and draws its geometry once.
   /// </summary>
   private void DrawSnapObject(ISnapObject snapObject)
   {
      if (snapObject == null)
      {
         return;
      }

      var soVisualObject = SOVisualObjects.Find(vo => vo.SnapObject == snapObject);
      
      if (!soVisualObject)
      {
         if (snapObject is SnapPoint)
         {
            soVisualObject = Instantiate(SnapPointPresenterPrefab, SnapPointsPivot.transform);
         }
         else if (snapObject is SnapLine)
         {
            soVisualObject = Instantiate(SnapLinePresenterPrefab, SnapPointsPivot.transform);
         }
         else if (snapObject is SnapArc)
         {
            soVisualObject = Instantiate(SnapArcPresenterPrefab, SnapPointsPivot.transform);
         }
         
         soVisualObject.Init(snapObject);
         SOVisualObjects.Add(soVisualObject);
      }

      soVisualObject?.Show();
   }

   /// <summary>
   /// Does nothing if no presenter was ever created for the object.
   /// </summary>
   private void HideSnapObject(ISnapObject snapObject)
   {
      if (snapObject == null)
      {
         return;
      }
      
      var soVisualObject = SOVisualObjects.Find(vo => vo.SnapObject == snapObject);

      soVisualObject?.Hide();
   }

   /// <summary>
   /// Hides every cached presenter but leaves LastVisibleSnapObjects as it is. The next
   /// ShowNearSnapPoints call hides them again and redraws its own set.
   /// </summary>
   public void HideAllSnapObjects()
   {
      foreach (var soVisualObject in SOVisualObjects)
      {
         soVisualObject?.Hide();
      }
   }
   
   /// <summary>
   /// Destroys the presenter objects immediately and empties the cache. Later Hide calls for snap
   /// objects still in LastVisibleSnapObjects find nothing and do nothing.
   /// </summary>
   public void ClearAllSnapPoints()
   {
      foreach (var item in SOVisualObjects)
      {
         DestroyImmediate(item.gameObject);
      }
      
      SOVisualObjects.Clear();
   }

   /// <summary>
   /// Replaces every material except the last with a fresh copy of the opaque template (alpha
   /// exactly 1) or the transparent template. Each copy takes over the old color and the new alpha
   /// float. The last material is kept and only its color alpha is changed. A null last slot is
   /// dropped from the new array. Unlike the ColorAlpha setter, this does not reapply the hover
   /// flag.
   /// </summary>
   public void ChangeColorAlphaValue(float alpha)
   {
      var StoredMaterials = new List<Material>();

      for (int i = 0; i < MeshRenderer.materials.Length; i++)
      {
         if (i < MeshRenderer.materials.Length - 1) // don't touch last material image material
         {
            var material = Instantiate(alpha == 1f ? OSDMaterial : OSDTransparentMaterial);

            material.color = MeshRenderer.materials[i].color;
            material.SetFloat(PublicConstants.ColorAlpha, alpha);
            StoredMaterials.Add(material);
         }
         else if (MeshRenderer.materials[i])
         {
            var mat = MeshRenderer.materials[i];
            mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, alpha);
            StoredMaterials.Add(mat);
         }
      }

      MeshRenderer.materials = StoredMaterials.ToArray();
   }
   
   /// <summary>
   /// Method is called to provide material props values to the level 2 childs
   /// </summary>
   private void SetFloatValueToShaderProp(GameObject gameObj, string shaderPropName, float value, bool needCheckChilds = true)
   {
      // The object itself is written only when it carries the image tag. Its image children are
      // written whenever needCheckChilds is set.
      if (gameObj == null)
      {
         return;
      }

      if (gameObj.CompareTag(PublicConstants.imageTag))
      {
         SetFloatValue(gameObj, shaderPropName, value);
      }
      
      if (needCheckChilds)
      {
         var imageChilds = gameObj.GetImages();
         
         foreach (var imageObject in imageChilds)
         {
            SetFloatValue(imageObject, shaderPropName, value);
         }
      }
   }
   
   /// <summary>
   /// Writes the float into every material except the last one. With a single material nothing
   /// changes.
   /// </summary>
   private void SetFloatValue(GameObject go, string name, float value)
   {
      if (!go)
      {
         return;
      }

      var meshRenderer = go.GetComponent<MeshRenderer>();

      for (int i = 0; i < meshRenderer.materials.Length - 1; ++i) // do not change last material
      {
         meshRenderer.materials[i].SetFloat(name, value);
      }
   }

   public void RemoveLinks()
   {
      try
      {
         // Presenters are destroyed and removed from the cache first, before their parent pivot is
         // destroyed.
         ClearAllSnapPoints();
         
         DestroyImmediate(SnapPointsPivot);
         DestroyImmediate(MeshCollider);
         DestroyImmediate(MeshFilter);
         DestroyImmediate(MeshRenderer);

         DestroyImmediate(m_OSDMaterial);
         DestroyImmediate(m_OSDTransparentMaterial);
         DestroyImmediate(m_OSDLineMaterial);
      }
      catch (Exception e)
      {
         MLogger.Error(e);
      }
   }

   /// <summary>
   /// Forwards Unity's trigger callback to listeners, together with the sender object.
   /// </summary>
   private void OnTriggerEnter(Collider other)
   {
      onTriggerEnter?.Invoke(gameObject, other);
   }
   
   private void OnTriggerExit(Collider other)
   {
      onTriggerExit?.Invoke(gameObject, other);
   }

   /// <summary>
   /// Unity's overloaded null check makes Show and Hide no-ops once the GameObject has been
   /// destroyed.
   /// </summary>
   public void Show()
   {
      if (gameObject == null)
      {
         return;
      }
      
      gameObject.SetActive(true);
   }
   
   public void Hide()
   {
      if (gameObject == null)
      {
         return;
      }
      
      gameObject.SetActive(false);
   }
}
