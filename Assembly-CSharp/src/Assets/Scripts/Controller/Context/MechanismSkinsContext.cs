/*
 * Keeps the loaded skin list and recolours robot nodes. The first node gets the skin's first-node
 * colour, the robot's last node gets the last-node colour, and every other node gets the default
 * colour. GetSkinByRobotType maps a robot make to a skin by its display name and falls back to an
 * in-memory default skin. The IsSetted checks compare node SkinColor values against a skin to find
 * which one a mechanism currently wears. CheckIfNeedChangeRobotSkin uses them to recolour on a
 * type change only while the robot still shows an untouched skin.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Skins;
using UnityEngine;

namespace Assets.Scripts.Controller.Context
{
  public class MechanismSkinsContext
  {
    public MechanismSkins MechanismSkins
    {
      get;
      set;
    } = new MechanismSkins();

    /// <summary>
    /// Single shared instance, guaranteed by the private constructor. MechanismSkins holds a
    /// freshly constructed MechanismSkins until Load replaces it.
    /// </summary>
    public static MechanismSkinsContext Instance {
      get;
    } = new MechanismSkinsContext();

    private MechanismSkinsContext() {}

    /// <summary>
    /// Reads the skins file and uses a fresh MechanismSkins when loading yields null, so Load does
    /// not leave MechanismSkins null.
    /// </summary>
    public void Load()
    {
      MechanismSkins skins = MechanismSkins.Load(PublicConstants.SKINS_FILEPATH);
      
      if (skins == null)
      {
        skins = new MechanismSkins();
      }

      MechanismSkins = skins;
    }

    public void Save()
    {
      MechanismSkins.Save(PublicConstants.SKINS_FILEPATH);
    }

    /// <summary>
    /// Uses an exact, case-sensitive name match and returns the first matching skin, or null when
    /// no skin has that name.
    /// </summary>
    private MechanismSkin FindSkinByName(string name)
    {
      return MechanismSkins.Skins.Find(s => s.Name == name);
    }

    public MechanismSkin GetSkinByRobotType(RobotType robotType)
    {
      // Built anew on each call, with all three colours set to the OSD default and stored as hex
      // RGB strings. It is not added to the skin list.
      MechanismSkin defaultSkin = new MechanismSkin
      {
        Name = "Default",
        FirstNodeColorStr = ColorUtility.ToHtmlStringRGB(PublicConstants.OSDDefaultColor),
        DefaultColorStr = ColorUtility.ToHtmlStringRGB(PublicConstants.OSDDefaultColor),
        LastNodeColorStr = ColorUtility.ToHtmlStringRGB(PublicConstants.OSDDefaultColor),
      };
      
      MechanismSkin mechSkin = null;
      // Types not listed here, and listed types whose named skin is missing from the file, both
      // fall through to the default skin.
      switch (robotType)
      {
          case RobotType.Abb: mechSkin = FindSkinByName("ABB style"); break;
          case RobotType.Aubo: mechSkin = FindSkinByName("Aubo style"); break;
          case RobotType.Cloos: mechSkin = FindSkinByName("Cloos style"); break;
          case RobotType.Comau: mechSkin = FindSkinByName("Comau style"); break;
          case RobotType.Denso: mechSkin = FindSkinByName("Denso style"); break;
          case RobotType.Epson: mechSkin = FindSkinByName("Epson style"); break;
          case RobotType.Estun: mechSkin = FindSkinByName("Estun style"); break;
          case RobotType.Ever: mechSkin = FindSkinByName("Ever style"); break;
          case RobotType.Fanuc: mechSkin = FindSkinByName("Fanuc style"); break;
          case RobotType.Hiwin: mechSkin = FindSkinByName("Hiwin style"); break;
          case RobotType.Hyundai: mechSkin = FindSkinByName("Hyundai style"); break;
          case RobotType.Kawasaki: mechSkin = FindSkinByName("Kawasaki style"); break;
          case RobotType.Kuka: mechSkin = FindSkinByName("Kuka style"); break;
          case RobotType.Manutec: mechSkin = FindSkinByName("Manutec style"); break;
          case RobotType.Mitsubishi: mechSkin = FindSkinByName("Mitsubishi style"); break;
          case RobotType.Motoman: mechSkin = FindSkinByName("Motoman style"); break;
          case RobotType.Nachi: mechSkin = FindSkinByName("Nachi style"); break;
          case RobotType.Panasonic: mechSkin = FindSkinByName("Panasonic style"); break;
          case RobotType.Staubli: mechSkin = FindSkinByName("Stäubli style"); break;
          case RobotType.SunLiFia: mechSkin = FindSkinByName("SunLiFia style"); break;
          case RobotType.Toshiba: mechSkin = FindSkinByName("Toshiba style"); break;
          case RobotType.Turin: mechSkin = FindSkinByName("Turin style"); break;
          case RobotType.Universal: mechSkin = FindSkinByName("Universal style"); break;
      }

      return mechSkin ?? defaultSkin;
    }

    public void ChangeRobotMechanismSkin(Robot robotMech, RobotType newRobotType)
    {
      ChangeRobotMechanismSkin(robotMech, GetSkinByRobotType(newRobotType));
    }
    
    /// <summary>
    /// Does nothing when either argument is null. Nodes without a visual model are skipped by
    /// SetNodeColor.
    /// </summary>
    public void ChangeRobotMechanismSkin(Robot robotMech, MechanismSkin newSkin)
    {
      if (robotMech == null || newSkin == null)
      {
        return;
      }
      
      for (int i = 0; i < robotMech.Nodes.Count; i++)
      {
        Node node = robotMech.Nodes[i];
        
        // IndexOf returns -1 when LastNode is not in Nodes, and then no node receives the
        // last-node colour. Example: four nodes with LastNode at index 2 are coloured first,
        // default, last, default.
        int lastNodeIndex = robotMech.Nodes.IndexOf(robotMech.LastNode);
        // Reading the members through the Robot6AxesHeavyDuty reference selects that type's own
        // Nodes or LastNode if it hides the base ones.
        if (robotMech is Robot6AxesHeavyDuty hd) 
        {
          lastNodeIndex = hd.Nodes.IndexOf(hd.LastNode);
        }

        // Index 0 is tested first, so a one-node robot, whose last node is also its first, gets
        // the first-node colour.
        if (i == 0)
        {
          SetNodeColor(node, newSkin.GetFirstNodeColor());
        }
        else if (i == lastNodeIndex)
        {
          SetNodeColor(node, newSkin.GetLastNodeColor());
        }
        else
        {
          SetNodeColor(node, newSkin.GetDefaultColor());
        }
      }

      void SetNodeColor(Node node, Color color)
      {
        if (!node || !node.VisualModel)
          return;

        node.VisualModel.SkinColor = color;
      }
    }

    /// <summary>
    /// True only if every node with a visual model has a loaded image whose submesh colours all
    /// equal the OSD default. A node whose model is not loaded makes the result false, and a
    /// mechanism with no nodes gives true.
    /// </summary>
    public bool IsSettedOSDDefaultColorToImages(Mechanism mech)
    {
      bool isImagesSubmeshesInDefaultColor = true;
    
      for (int i = 0; i < mech.Nodes.Count; i++)
      {
        Node node = mech.Nodes[i];
        if (node.VisualModel)
        {
          isImagesSubmeshesInDefaultColor &= IsNodeImageSubmeshesHaveSameColor(node, PublicConstants.OSDDefaultColor);
        }
      }

      return isImagesSubmeshesInDefaultColor;
    }

    /// <summary>
    /// False when the model is missing or not loaded. A loaded model with no submeshes gives true.
    /// </summary>
    public bool IsNodeImageSubmeshesHaveSameColor(Node node, Color color)
    {
      bool isSameColor = true;
    
      if (node.VisualModel && node.VisualModel.IsLoaded())
      {
        foreach (Color subMeshesColor in node.VisualModel.SubMeshesColors)
        {
          isSameColor &= subMeshesColor == color;
        }
      }
      else
      {
        isSameColor = false;
      }

      return isSameColor;
    }

    /// <summary>
    /// Compares the assigned SkinColor rather than the submesh colours. Nodes without a visual
    /// model are ignored, so a mechanism with none reports true.
    /// </summary>
    public bool IsSettedDefaultSkin(Mechanism mech)
    {
      bool settedDefaultSkin = true;
    
      for(int i = 0; i < mech.Nodes.Count; i++)
      {
        if (!mech.Nodes[i].VisualModel) 
          continue;
        settedDefaultSkin &= mech.Nodes[i].VisualModel.SkinColor == PublicConstants.OSDDefaultColor;
      }

      return settedDefaultSkin;
    }

    /// <summary>
    /// As in recolouring, a robot's last node is located by identity, not by position.
    /// </summary>
    public bool IsSettedSkin(Mechanism mech, MechanismSkin mechanismSkin)
    {
      bool settedSkin = true;

      // Non-robot mechanisms treat the final node as the last one. Robots use the position of
      // their LastNode.
      int lastNodeIndex = mech.Nodes.Count - 1;
      if (mech is Robot robot)
      {
        lastNodeIndex = robot.Nodes.IndexOf(robot.LastNode);
        if (robot is Robot6AxesHeavyDuty hd)
        {
          lastNodeIndex = hd.Nodes.IndexOf(hd.LastNode);
        }
      }

      void CheckNodeColor(Node node, Color checkColor)
      {
        // Nodes without a visual model leave the result unchanged.
        if (!node.VisualModel) 
          return;
        
        settedSkin &= node.VisualModel.SkinColor == checkColor;
      }

      for (int i = 0; i < mech.Nodes.Count; i++)
      {
        Node node = mech.Nodes[i];

        if (i == 0)
        {
          CheckNodeColor(node, mechanismSkin.GetFirstNodeColor());
        }
        else if (i == lastNodeIndex)
        {
          CheckNodeColor(node, mechanismSkin.GetLastNodeColor());
        }
        else
        {
          CheckNodeColor(node, mechanismSkin.GetDefaultColor());
        }
      }
    
      return settedSkin;
    }

    /// <summary>
    /// Returns the first skin, in list order, that the node colours match, so when several skins
    /// share colours the earlier one wins. Returns null for a null mechanism or when nothing
    /// matches.
    /// </summary>
    public MechanismSkin GetSettedSkin(Mechanism mech)
    {
      if (!mech)
        return null;
      
      foreach (MechanismSkin skin in MechanismSkins.Skins)
      {
        if (IsSettedSkin(mech, skin))
        {
          return skin;
        }
      }

      return null;
    }

    /// <summary>
    /// Reads robotMech.RobotType as the current type. If the robot already carries newRobotType,
    /// the comparison is made against the new type's skin instead.
    /// </summary>
    public void CheckIfNeedChangeRobotSkin(Robot robotMech, RobotType newRobotType)
    {
      // GetSkinByRobotType falls back to the default skin, so currentSkin is never null here.
      MechanismSkin currentSkin = GetSkinByRobotType(robotMech.RobotType);
      if (currentSkin != null)
      {
        // Recolours only when the robot shows the default colour or the full skin of its current
        // type; any other colouring is left alone.
        if (IsSettedDefaultSkin(robotMech))
        {
          ChangeRobotMechanismSkin(robotMech, newRobotType);
        }
        else if (IsSettedSkin(robotMech, currentSkin))
        {
          ChangeRobotMechanismSkin(robotMech, newRobotType);
        }
      }
    }
  }
}
