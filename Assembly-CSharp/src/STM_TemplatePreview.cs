/*
 * Shows a template image for a node type. Show records the object's position on its first call and
 * puts it back there on every later call. ChangeImage keeps the current sprite when no parameters
 * exist for the given type.
 */
using static Assets.Scripts.Model.Mechanisms.SwissTypeMachine;
using UnityEngine;
using UnityEngine.UI;

public class STM_TemplatePreview : MonoBehaviour
{
    public Image Image;

    private Vector3? StoredPosition;

    public void Show()
    {
        if (!StoredPosition.HasValue)
        {
            StoredPosition = transform.position;
        }

        transform.position = StoredPosition.Value;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ChangeImage(STM_NodeType type)
    {
        var stMparameters = ConstantsContext.Instance.GetSTM_NodeParametersByType(type);
        if (stMparameters != null)
        {
            Image.sprite = stMparameters.TemplateImage;
        }
    }

    public void OnCloseBtnClick()
    {
        Hide();
    }
}
