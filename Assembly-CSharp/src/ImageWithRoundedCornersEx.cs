/*
 * Gives the Image its own copy of MaterialPrefab and keeps the shader's _WidthHeightRadius vector
 * in step with the RectTransform size and radius. This happens on Awake, on resize, and on
 * Inspector edits, in edit mode as well as play mode.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script changes image to more accurate displaying image rounded corners
/// </summary>
[ExecuteAlways]
public class ImageWithRoundedCornersEx : MonoBehaviour
{
    private static readonly int Props = Shader.PropertyToID("_WidthHeightRadius");
    public Image Image;
    public float radius;
    public Material MaterialPrefab;
    public Material material { get; private set; }

    void Awake()
    {
        InitComponents();

        if (Image && material)
        {
            Image.material = material;
        }

        Refresh();
    }

    private void InitComponents()
    {
        if (!Image)
        {
            Image = GetComponent<Image>();
        }

        if (!material)
        {
            // Each component instantiates its own copy, so resizing one image does not change the
            // corners of other images that share the prefab.
            material = Instantiate(MaterialPrefab);
            Image.material = material;
        }
    }

    void OnRectTransformDimensionsChange() => Refresh();
    void OnValidate() => Refresh(); // < for changes in Inspector

    public void Refresh()
    {
        InitComponents();
        var rect = ((RectTransform) transform).rect;
        // For example, a 200×50 rect with radius 10 sends (200, 50, 10, 0).
        material?.SetVector(Props, new Vector4(rect.width, rect.height, radius, 0));
    }
}
