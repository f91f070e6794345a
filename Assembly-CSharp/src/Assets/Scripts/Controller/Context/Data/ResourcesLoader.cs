#if TestBuild
using AnyClone;
#endif
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Model.Mechanisms;
using UnityEngine;
using ZXing.Common;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Converters;

namespace Assets.Scripts.Controller.Context.Data
{
    public class ResourcesLoader
    {
        #region -------------------------------------------------- Private things
        
        static private Sprite LoadSprite(string path)
        {
            return Resources.Load<Sprite>(path);
        }
        
        static private  Texture2D LoadTexture2D(string path)
        {
            return Resources.Load<Texture2D>(path);
        }
        
        
        static public Material LoadMaterial(string name)
        {
            return Resources.Load<Material>($"Materials/{name}");
        }

        static public Material LoadOSDMaterial(string name)
        {
            return LoadMaterial($"OSD/{name}");
        }

        static private GameObject LoadGameObject(string path)
        {
            return Resources.Load<GameObject>(path);
        }

        public static Texture2D LoadHandCursor()
        {
            var handCursor = LoadTexture2D($"Images/Cursor/HandCursor");

            return handCursor;
        }

        private static string GetDPIScaledPath(string name)
        {
            if (Screen.dpi <= PublicConstants.LowToHighDPIThreshold)
            {
                return $"{PublicConstants.PathToLowDPIIcons}/{name}";
            }

            return $"{PublicConstants.PathToHighDPIIcons}/{name}";
        }

        public static Sprite LoadMechanismSprite(Mechanism mech)
        {
            var spriteName = GetDPIScaledPath(mech.GetType().Name);

            return LoadSprite(spriteName);
        }

        public static Sprite LoadConnectorSprite()
        {
            var spriteName = GetDPIScaledPath(PublicConstants.IconConnector);

            return LoadSprite(spriteName);
        }

        #endregion ----------------------------------------------- Private things
    }
}
