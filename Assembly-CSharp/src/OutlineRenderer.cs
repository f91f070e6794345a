/*
 * Draws a glow outline around chosen meshes with a jump flood on the GPU. HighLightImage and
 * UnHighLightImage add and remove an object's MeshRenderer in a shared list. Before each camera
 * renders, ApplyCommandBuffer checks whether any listed renderer's bounds lie in that camera's
 * frustum. If so, it rebuilds one command buffer and attaches it at AfterForwardAlpha, and it
 * detaches the buffer after that camera renders. The buffer marks the interior in the stencil and
 * fills a silhouette mask. It then floods nearest-point coordinates outward and composites the
 * outline onto the camera target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering;
using UnityEngine.Rendering;

public class OutlineRenderer : MonoBehaviour
{
    // Settings
    const CameraEvent cameraEvent = CameraEvent.AfterForwardAlpha;
    const bool useSeparableAxisMethod = true; // Horizontal/vertical passes instead of 4-direction passes

    /// <summary>
    /// Alpha at or below 1/255 makes CreateCommandBuffer clear the buffer and draw no outline.
    /// </summary>
    [ColorUsage(true, true)] public Color outlineColor = new Color(.298039216f, .898039216f, 1, 1);
    /// <summary>
    /// Values below 1 fade the outline's alpha rather than narrowing it; values of 0 or less
    /// disable it.
    /// </summary>
    [Range(0, 10)] public float outlinePixelWidth = 3.5f;

    List<Renderer> renderers = new List<Renderer>();

    public bool IsHaveDestroyedRenderers {
        get {
            // Unity's overloaded == reports destroyed renderers as null, so this detects entries
            // whose objects were destroyed while still listed.
            var renderers = this.renderers.FindAll(x => x == null);
            return renderers.Count > 0;
        }
    }

    /// <summary>
    /// 清空为 RenderTexture 渲染的 Renderer 列表, 在需要渲染 RenderTexture 前需清空
    /// </summary>
    public void ClearRenderers()
    {
        this.renderers.Clear();
    }

    // Render textures
    int silhouetteBufferID = Shader.PropertyToID("_SilhouetteBuffer");
    int nearestPointID = Shader.PropertyToID("_NearestPoint");
    int nearestPointPingPongID = Shader.PropertyToID("_NearestPointPingPong");

    // Material properties
    int outlineColorID = Shader.PropertyToID("_OutlineColor");
    int outlineWidthID = Shader.PropertyToID("_OutlineWidth");
    int stepWidthID = Shader.PropertyToID("_StepWidth");
    int axisWidthID = Shader.PropertyToID("_AxisWidth");

    // Effect internals
    const int SHADER_PASS_INTERIOR_STENCIL = 0;
    const int SHADER_PASS_SILHOUETTE_BUFFER_FILL = 1;
    const int SHADER_PASS_JFA_INIT = 2;
    const int SHADER_PASS_JFA_FLOOD = 3;
    const int SHADER_PASS_JFA_FLOOD_SINGLE_AXIS = 4;
    const int SHADER_PASS_JFA_OUTLINE = 5;

    /// <summary>
    /// One buffer is reused for every camera, and each ApplyCommandBuffer clears and refills it.
    /// </summary>
    CommandBuffer cb = null;
    Material outlineMat;
    Camera bufferCam;

    /// <summary>
    /// 高亮显示图形
    /// </summary>
    public void HighLightImage(GameObject targetGameObject)
    {
        if (targetGameObject == null)
        {
            return;
        }

        this.HighLightImage(targetGameObject.GetComponent<OSDObjectPresenter>());
    }
    /// <summary>
    /// 高亮显示图形
    /// </summary>
    /// <param name="targetOSDObj"></param>
    public void HighLightImage(OSDObjectPresenter targetOSDObj)
    {
        if (targetOSDObj == null)
        {
            return;
        }

        // The Contains check keeps each renderer in the list at most once, so its submeshes are
        // never drawn twice.
        if (!this.renderers.Contains(targetOSDObj.MeshRenderer))
        {
            this.renderers.Add(targetOSDObj.MeshRenderer);
        }
    }

    /// <summary>
    /// 取消高亮显示图形
    /// </summary>
    /// <param name="targetGameObject">需取消高亮显示的图形对象</param>
    public void UnHighLightImage(GameObject targetGameObject)
    {
        if (targetGameObject == null)
        {
            return;
        }

        this.UnHighLightImage(targetGameObject.GetComponent<OSDObjectPresenter>());
    }
    /// <summary>
    /// 取消高亮显示图形
    /// </summary>
    /// <param name="targetOSDObj">需取消高亮显示的图形对象</param>
    public void UnHighLightImage(OSDObjectPresenter targetOSDObj)
    {
        if (targetOSDObj == null)
        {
            return;
        }

        if (this.renderers.Contains(targetOSDObj.MeshRenderer))
        {
            this.renderers.Remove(targetOSDObj.MeshRenderer);
        }
    }

    /// <summary>
    /// A MeshRenderer must have a MeshFilter here, since its sharedMesh is read from one.
    /// </summary>
    Mesh MeshFromRenderer(Renderer r)
    {
        if (r is SkinnedMeshRenderer)
            return (r as SkinnedMeshRenderer).sharedMesh;
        if (r is MeshRenderer)
            return (r as MeshRenderer).GetComponent<MeshFilter>().sharedMesh;
        return null;
    }

    void CreateCommandBuffer(Camera cam)
    {
        if (this.renderers == null || this.renderers.Count == 0)
        {
            return;
        }

        // Management
        if (cb == null)
        {
            cb = new CommandBuffer();
            cb.name = "JumpFloodOutlineRenderer: " + this.gameObject.name;
        }
        else
        {
            cb.Clear();
        }

        if (outlineMat == null)
        {
            outlineMat = new Material(PrefabsContext.Instance.OutlineMaterialPrefab);
        }

        if (outlineColor.a <= (1f / 255f) || outlinePixelWidth <= 0)
        {
            cb.Clear();
            return;
        }

        // Renderers info
        int rendererCount = this.renderers.Count;
        // Entries stay 0 when no mesh is found, so those renderers are left out of both draw
        // loops.
        int[] subMeshCounts = new int[rendererCount];

        for (int i = 0; i < rendererCount; i++)
        {
            Mesh m = this.MeshFromRenderer(this.renderers[i]);
            if (m != null)
            {
                if (this.renderers[i].isPartOfStaticBatch)
                    subMeshCounts[i] = 1; // Static batch is always a single submesh regardless of actual SMC
                else
                    subMeshCounts[i] = m.subMeshCount;
            }
        }

        // Interior stencil pass (single pass fills all submeshes) && silhouette buffer fill
        cb.SetRenderTarget(BuiltinRenderTextureType.CameraTarget);
        for (int i = 0; i < rendererCount; i++)
        {
            for (int submesh = 0; submesh < subMeshCounts[i]; submesh++)
            {
                cb.DrawRenderer(this.renderers[i], outlineMat, submesh, SHADER_PASS_INTERIOR_STENCIL);
            }
        }
        // QualitySettings.antiAliasing is 0 when MSAA is off, so the maximum with 1 keeps the
        // sample count valid.
        var antiAliasing = Mathf.Max(1, QualitySettings.antiAliasing);
        var cameraWidth = cam.scaledPixelWidth;
        var cameraHeight = cam.scaledPixelHeight;
        RenderTextureDescriptor descriptor = new RenderTextureDescriptor()
        {
            dimension = TextureDimension.Tex2D,
            graphicsFormat = GraphicsFormat.R8_UNorm,
            width = cameraWidth,
            height = cameraHeight,
            msaaSamples = antiAliasing,
            depthBufferBits = 0,
            sRGB = false,  // Must write linear values to these buffers
            useMipMap = false,
            autoGenerateMips = false
        };
        cb.GetTemporaryRT(silhouetteBufferID, descriptor, FilterMode.Point);
        cb.SetRenderTarget(silhouetteBufferID);
        cb.ClearRenderTarget(clearDepth: false, clearColor: true, backgroundColor: Color.clear);
        for (int i = 0; i < rendererCount; i++)
        {
            for (int submesh = 0; submesh < subMeshCounts[i]; submesh++)
            {
                cb.DrawRenderer(this.renderers[i], outlineMat, submesh, SHADER_PASS_SILHOUETTE_BUFFER_FILL);
            }
        }

        // Initialize jump flood param
        var compositeOutlineColor = outlineColor;
        // Example: width 0.5 halves the alpha, while the width sent to the shader is raised to 1.
        compositeOutlineColor.a *= Mathf.Clamp01(outlinePixelWidth); // Fade out the composite outline color for widths less than 1px
        cb.SetGlobalColor(outlineColorID, compositeOutlineColor.linear);
        cb.SetGlobalFloat(outlineWidthID, Mathf.Max(1, this.outlinePixelWidth));

        var nearestPointDescriptor = descriptor;
        nearestPointDescriptor.msaaSamples = 1;
        // Signed 16-bit channels hold the nearest-seed position per pixel; MSAA is turned off
        // because those positions cannot be blended across samples.
        nearestPointDescriptor.graphicsFormat = GraphicsFormat.R16G16_SNorm;
        cb.GetTemporaryRT(nearestPointID, nearestPointDescriptor, FilterMode.Point);
        if (useSeparableAxisMethod)
        {
            cb.GetTemporaryRT(nearestPointPingPongID, nearestPointDescriptor, FilterMode.Point);
        }

        // Jump flood init
        int jumpLogLength = Mathf.CeilToInt(Mathf.Log(this.outlinePixelWidth + 1, 2)) - 1;
        cb.Blit(silhouetteBufferID, nearestPointID, outlineMat, SHADER_PASS_JFA_INIT);

        // Jump flood iterations
        for (int i = jumpLogLength; i >= 0; i--)
        {
            float stepWidth = Mathf.Pow(2, i) + 0.5f;

            if (useSeparableAxisMethod)
            {
                // Each step floods horizontally into the ping-pong texture and then vertically
                // back, so the result always ends in nearestPointID.
                cb.SetGlobalVector(axisWidthID, new Vector2(stepWidth, 0.0f));
                cb.Blit(nearestPointID, nearestPointPingPongID, outlineMat, SHADER_PASS_JFA_FLOOD_SINGLE_AXIS);

                cb.SetGlobalVector(axisWidthID, new Vector2(0.0f, stepWidth));
                cb.Blit(nearestPointPingPongID, nearestPointID, outlineMat, SHADER_PASS_JFA_FLOOD_SINGLE_AXIS);
            }
        }

        // Draw nearest seed pass
        cb.Blit(nearestPointID, BuiltinRenderTextureType.CameraTarget, outlineMat, SHADER_PASS_JFA_OUTLINE);

        // Release render textures
        cb.ReleaseTemporaryRT(silhouetteBufferID);
        cb.ReleaseTemporaryRT(nearestPointID);
        if (useSeparableAxisMethod)
        {
            cb.ReleaseTemporaryRT(nearestPointPingPongID);
        }
    }

    void ApplyCommandBuffer(Camera cam)
    {
        if (bufferCam != null)
        {
            // Camera.onPreRender fires for every camera. Because the temporary textures are
            // released after each use, the buffer is rebuilt per camera and stays attached to only
            // one camera at a time.
            if (bufferCam == cam) //Since we are dealing with a shared rendertexture which we release after use, we have to regenerate the commands for each camera even if the outline is the same (different eye-stereo-target)
                return; //Early out if this camera already has the commandbuffer, for example the SceneView

            RemoveCommandBuffer(cam);
        }

        //Check if the buffer would be visible in this camera
        bool shouldSkip = true;
        Plane[] cameraFrustum = GeometryUtility.CalculateFrustumPlanes(cam);
        for (int i = 0; i < renderers.Count; i++)
        {
            // A single renderer in view is enough to draw the outline for the whole list.
            if (GeometryUtility.TestPlanesAABB(cameraFrustum, renderers[i].bounds)) //Only one renderer needs to be visible to draw the outlines for the whole object/commandbuffer
            {
                shouldSkip = false;
                break;
            }
        }
        if (shouldSkip)
            return;

        CreateCommandBuffer(cam);
        // Null only while no buffer has ever been created; a buffer cleared for an invisible color
        // is still attached.
        if (cb == null) //No commands to execute
            return;

        bufferCam = cam;
        bufferCam.AddCommandBuffer(cameraEvent, cb);
    }

    /// <summary>
    /// The buffer is removed from the camera stored in bufferCam; the cam argument is not used.
    /// </summary>
    void RemoveCommandBuffer(Camera cam)
    {
        if (bufferCam != null && cb != null)
        {
            bufferCam.RemoveCommandBuffer(cameraEvent, cb);
            bufferCam = null;
        }
    }

    /// <summary>
    /// The static camera events are wired only while enabled, so a disabled component adds no
    /// outline to any camera.
    /// </summary>
    void OnEnable()
    {
        Camera.onPreRender += ApplyCommandBuffer;
        Camera.onPostRender += RemoveCommandBuffer;
    }

    void OnDisable()
    {
        Camera.onPreRender -= ApplyCommandBuffer;
        Camera.onPostRender -= RemoveCommandBuffer;
    }
}
