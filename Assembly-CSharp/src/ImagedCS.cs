/*
 * Base component for an object shown as a set of image meshes plus an optional local axes gizmo;
 * it handles colour highlighting, collider building, tooltips and captions. On Awake it records
 * the original colours of the colourable images and merges the images and axes into one mesh for
 * MeshCollider. It also sets the collider's raycast layer. When resizing is on, each camera size
 * change rescales ImagesTransform to a constant pixel width and rebuilds the collider.
 * ChangeImagesColor and ResetImagesColors rely on the colours stored at Awake following the image
 * order.
 */
using Assets.Scripts.Helper.Camera;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public abstract class ImagedCS : MonoBehaviour
{
    public bool NeedResizeImages = true;
    public bool NeedFindCSCollider = true;
    public bool AxesAlwaysVisible = false;
    public float AxisLinesThickness = 0.3f; //in pixels

    public Transform ImagesTransform;

    public MeshFilter[] Images = new MeshFilter[0];                 //all images must be here
    public MeshFilter[] NotColorableImages = new MeshFilter[0];     //ignored images must be here

    public MeshCollider MeshCollider;
    public CSAxes LocalCS;
    public GameObjectTooltip Tooltip;

    private bool m_ColliderRayCasting = true;
    /// <summary>
    /// Mesh last built for the collider, kept so RecalcCollider can destroy it once it is replaced.
    /// </summary>
    private Mesh m_CombinedMesh;
    public UnityAction OnStart;

    //writes images colors to list
    List<Color> StoredImagesColors = new List<Color>();

    private void Awake()
    {
        StoreImagesColors();

        // The collider includes the axes only when LocalCS is set and NeedFindCSCollider is true.
        MeshCollider.sharedMesh = PrepareImageMesh();
        UpdateColliderRaycasting();

        if (NeedResizeImages)
        {
            GetComponent<CameraSizeHandler>().OnCameraSizeChanged +=
                () =>
                {
                    // The pixel thickness becomes a world width, applied as the uniform scale of
                    // ImagesTransform before the collider is rebuilt to match.
                    float lineWidth = CameraHelper.GetLineWidthInWorld(AxisLinesThickness);
                    ImagesTransform.transform.localScale = new Vector3(lineWidth, lineWidth, lineWidth);
                    RecalcCollider();
                };
        }
        else
        {
            GetComponent<CameraSizeHandler>().enabled = false;
        }

        // OnStart is raised from Awake, after the collider exists, so only handlers assigned
        // before this object awakes are called.
        OnStart?.Invoke();
    }

    public void ChangeColliderRaycasting(bool flag)
    {
        m_ColliderRayCasting = flag;
        UpdateColliderRaycasting();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the image objects and the array are cleared; the collider keeps the old geometry until
    /// RecalcCollider runs, and the stored colours are kept.
    /// </summary>
    public void ClearImages()
    {
        foreach (var im in Images)
        {
            Destroy(im.gameObject);
        }
        Images = new MeshFilter[0];
    }

    /// <summary>
    /// Image transforms are mapped into this object's local space, and the axes mesh is added with
    /// the identity matrix. With no images, the collider uses the axes mesh alone, which requires
    /// LocalCS to be set.
    /// </summary>
    private Mesh PrepareImageMesh()
    {
       
        //Combine images and CS
        Mesh finalMesh = new Mesh();

        if (Images.Length != 0)
        {
            CombineInstance[] combine = new CombineInstance[Images.Length];
            List<Color> meshVertexColorsList = new List<Color>();

            for (int i = 0; i < Images.Length; i++)
            {
                var im = Images[i];
                combine[i].mesh = im.sharedMesh;
                combine[i].transform = transform.worldToLocalMatrix * im.transform.localToWorldMatrix;
                // Colours are added in combine order so they line up with the merged vertices.
                meshVertexColorsList.AddRange(combine[i].mesh.colors);
            }

            if (LocalCS && NeedFindCSCollider)
            {
                System.Array.Resize(ref combine, combine.Length + 1);
                int CSIndex = combine.Length - 1;
                combine[CSIndex].mesh = LocalCS.GetMesh();
                combine[CSIndex].transform = Matrix4x4.identity;
                meshVertexColorsList.AddRange(combine[CSIndex].mesh.colors);
            }

            finalMesh.CombineMeshes(combine);
            finalMesh.SetColors(meshVertexColorsList);
            // The frame mesh was made only for this combine.
            if (LocalCS && NeedFindCSCollider)
            {
                Destroy(combine[combine.Length - 1].mesh);
            }
        }
        else
        {
            Destroy(finalMesh);
            finalMesh = LocalCS.GetMesh();
        }
        m_CombinedMesh = finalMesh;
        return finalMesh;
    }

    /// <summary>
    /// Compares by reference against NotColorableImages, using a linear scan on each call.
    /// </summary>
    private bool IsColorable(MeshFilter meshFilter)
    {
        foreach (var im in NotColorableImages)
        {
            if (meshFilter == im)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Stores one colour per colourable image that has a MeshRenderer, in Images order;
    /// ResetImagesColors depends on this exact skipping rule.
    /// </summary>
    private void StoreImagesColors()
    {
        foreach (var im in Images)
        {
            if (IsColorable(im))
            {
                MeshRenderer meshRenderer = im.gameObject.GetComponent<MeshRenderer>();
                if (meshRenderer)
                {
                    // Reading material creates a per-renderer material instance, so later colour
                    // changes affect only this image.
                    StoredImagesColors.Add(meshRenderer.material.color);
                }
            }
        }
    }

    public void RecalcCollider()
    {
        // The new mesh is assigned before the old one is destroyed, so the collider never points
        // at a destroyed mesh.
        Mesh oldMesh = m_CombinedMesh;
        MeshCollider.sharedMesh = PrepareImageMesh();
        if (oldMesh)
        {
            Destroy(oldMesh);
        }
        UpdateColliderRaycasting();
    }

    private void UpdateColliderRaycasting()
    {
        if (MeshCollider)
        {
            // Physics raycasts skip the Ignore Raycast layer by default, which keeps the object
            // from being picked while the flag is false.
            MeshCollider.gameObject.layer = m_ColliderRayCasting ? LayerMask.NameToLayer("Default") : LayerMask.NameToLayer("Ignore Raycast");
        }
    }

    public void ChangeImagesColor(Color color)
    {
        for (int i = 0; i < Images.Length; i++)
        {
            if (IsColorable(Images[i]))
            {
                MeshRenderer meshRenderer = Images[i].gameObject.GetComponent<MeshRenderer>();
                if (meshRenderer)
                {
                    meshRenderer.material.color = color;
                }
            }
        }
    }

    /// <summary>
    /// Colours are matched in stored order, skipping the same images that StoredImagesColors skips.
    /// </summary>
    public void ResetImagesColors()
    {
        // Example: for Images A, B, C with B not colourable, the stored colours are [a, c]. Here A
        // gets a, B is skipped and C gets c. The bound check stops at the stored count if images
        // were added after Awake.
        int colorIndex = 0;
        for (int i = 0; i < Images.Length; i++)
        {
            MeshFilter im = Images[i];
            if (IsColorable(im))
            {
                MeshRenderer meshRenderer = im.gameObject.GetComponent<MeshRenderer>();
                if (meshRenderer && colorIndex < StoredImagesColors.Count)
                {
                    meshRenderer.material.color = StoredImagesColors[colorIndex++];
                }
            }
        }
    }

    public void ShowToolTip(Vector3? mousePos = null)
    {
        Tooltip?.ShowCaption(mousePos);
    }

    public void HideToolTip()
    {
        Tooltip?.HideCaption();
    }

    public void SetToolTipText(string name)
    {
        if (Tooltip)
        {
            Tooltip.CaptionString = name;
        }
    }

    public void ShowCSCaption(string name)
    {
        LocalCS?.UpdateCaption(name);
    }

    public void HideCSCaption()
    {
        LocalCS?.HideCaption();
    }

    public void ShowRotateArrow(SnapAxis type)
    {
        if(LocalCS)
        {
            // The axes are activated and resized first so the arrows appear at the current size.
            ShowAxes();
            LocalCS.ShowRotateArrow(type);
        }
    }

    public void HideAllRotateArrows()
    {
        LocalCS?.HideAllArrows();
    }

    public void ShowAxes()
    {
        LocalCS?.gameObject.SetActive(true);
        // CheckSize refreshes the thickness, cones and caption for the current camera once the
        // gizmo is active again.
        LocalCS?.CheckSize();
    }

    public void HideAxes()
    {
        // AxesAlwaysVisible turns this call into a no-op.
        if (AxesAlwaysVisible)
        {
            return;
        }
        LocalCS?.gameObject.SetActive(false);
    }
}
