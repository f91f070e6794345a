/*
 * Holds scene-wide node names and colors in Inspector-filled arrays and exposes them through a
 * static Instance that is set in Awake. Lookups fall back to defaults instead of failing.
 */
using Assets.Scripts.Common;
using static Assets.Scripts.Model.Mechanisms.SwissTypeMachine;
using System;
using UnityEngine;

public class ConstantsContext : MonoBehaviour
{
	public static ConstantsContext Instance;
    public NodeParameters[] NodesParameters = new NodeParameters[0];
	public STM_NodeParameters[] STM_NodesParameters = new STM_NodeParameters[0];

    [Serializable]
    public class NodeParameters
    {
        public string Name;
        public Color Color;
    }

    [Serializable]
    public class STM_NodeParameters : NodeParameters
    {
        public STM_NodeType Type;
        public Sprite TemplateImage;
    }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Builds a new array on each read, in the same order as STM_NodesParameters.
    /// </summary>
    public Color[] STM_NodesColors
	{
		get
		{
            Color[] result = new Color[STM_NodesParameters.Length];
            for (int i = 0; i < STM_NodesParameters.Length; i++)
			{
                result[i] = STM_NodesParameters[i].Color;
            }
			return result;
		}
	}
	/// <summary>
	/// Returns the first entry whose Type matches; with no match it returns the first entry, so an
	/// empty array throws here.
	/// </summary>
	public STM_NodeParameters GetSTM_NodeParametersByType(STM_NodeType type)
	{
		foreach (STM_NodeParameters item in STM_NodesParameters)
		{
			if (item.Type == type)
			{
                return item;
			}
        }
		return STM_NodesParameters[0];
	}
    public Color GetNodeColor(int idx)
    {
        // Out-of-range indexes such as -1 or NodesParameters.Length get the shared default color.
        if (idx < 0 || idx >= NodesParameters.Length)
		{
			return PublicConstants.OSDDefaultColor;
		}
        return NodesParameters[idx].Color;
	}
}
