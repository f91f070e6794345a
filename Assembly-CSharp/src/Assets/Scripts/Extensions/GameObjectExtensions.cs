/*
 * Helpers for walking Unity object hierarchies: listing direct children, searching descendants by
 * reference, name, tag or component, walking up to the root, and measuring a UI element's world
 * rectangle. ContainsChild, LoadImages and GetChildByType build on GetChilds. FindObject and
 * FindObjectsByTag instead use GetComponentsInChildren with inactive objects included, so they
 * also examine the starting object.
 */
using Assets.Scripts.Common;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Extensions
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// Depth-first search of descendants only: the starting object is never compared with
        /// child, so a.ContainsChild(a) is false.
        /// </summary>
        public static bool ContainsChild(this GameObject gameObject, GameObject child)
        {
            foreach (var obj in gameObject.GetChilds())
            {
                if (obj == child)
                    return true;

                if (obj.ContainsChild(child))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only direct children, in transform order and including inactive ones, in a new list on
        /// each call.
        /// </summary>
        public static List<GameObject> GetChilds(this GameObject gameObject)
        {
            List<GameObject> childs = new List<GameObject>();

            for (var i = 0; i < gameObject.transform.childCount; i++)
                childs.Add(gameObject.transform.GetChild(i).gameObject);

            return childs;
        }

        public static List<GameObject> GetImages(this GameObject gameObj)
        {
            var images = new List<GameObject>();

            LoadImages(gameObj, images);

            return images;
        }

        /// <summary>
        /// A tagged object is added and its subtree is not entered, so tagged objects nested under
        /// another tagged object are not collected.
        /// </summary>
        private static void LoadImages(GameObject gameObj, List<GameObject> images)
        {
            if (images == null)
            {
                images = new List<GameObject>();
            }

            if (gameObj.CompareTag(PublicConstants.imageTag))
            {
                images.Add(gameObj);
                return;
            }

            if (gameObj.transform.childCount > 0)
            {
                foreach (var child in gameObj.GetChilds())
                {
                    LoadImages(child, images);
                }
            }
        }

        public static GameObject FindObject(this GameObject parent, string name)
        {
            // The true argument includes inactive objects, and the array also contains parent
            // itself; the first name match in that order wins, otherwise null.
            foreach (Transform t in parent.GetComponentsInChildren<Transform>(true))
            {
                if (t.name == name)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        public static GameObject GetObjectByName(this GameObject[] objs, string name)
        {
            foreach (var obj in objs)
            {
                // Exact, case-sensitive comparison; the first match in array order is returned.
                if (obj.name.Equals(name))
                    return obj;
            }

            return null;
        }

        /// <summary>
        /// Looks only at direct children, not at target or deeper descendants; a null or destroyed
        /// target gives default.
        /// </summary>
        public static T GetChildByType<T>(this GameObject target)
        {
            if (!target)
                return default;

            foreach (var obj in target.GetChilds())
            {
                var t = obj.GetComponent<T>();

                // For Unity components, destroyed objects compare equal to null through an
                // overload, which a plain `!=` on T would not use, so they are compared as Objects.
                if (t is UnityEngine.Object unityObj ? unityObj != null : t != null)
                    return t;
            }

            return default;
        }

        public static List<GameObject> FindObjectsByTag(this GameObject parent, string tag)
        {
            var objs = new List<GameObject>();

            foreach (Transform t in parent.GetComponentsInChildren<Transform>(true))
            {
                if (t.CompareTag(tag))
                {
                    objs.Add(t.gameObject);
                }
            }

            return objs;
        }

        /// <summary>
        /// Recurses up one parent at a time, so an object with no parent returns itself.
        /// </summary>
        public static GameObject FindMainParent(this GameObject target)
        {
            if (!target)
                return null;

            if (target.transform.parent)
                return target.transform.parent.gameObject.FindMainParent();

            return target;
        }

        public static Rect GetUIObjectRect(this GameObject go)
        {
            var v = new Vector3[4];

            // Requires a RectTransform on go. The corners come back as bottom-left, top-left,
            // top-right, bottom-right, so v[2] - v[0] is the diagonal: corners (10,20) and
            // (110,70) give a Rect at (10,20) sized 100 by 50.
            go.GetComponent<RectTransform>().GetWorldCorners(v);
            return new Rect((Vector2) v[0], (Vector2) (v[2] - v[0]));

        }

        public static bool TagStartsWith(this Transform go, string startsWithStr)
        {
            return go.gameObject.TagStartsWith(startsWithStr);
        }

        public static bool TagStartsWith(this GameObject go, string startsWithStr)
        {
            // An empty tag gives false; the prefix match ignores case under the current culture.
            return go.tag != null
                   && go.tag.Length > 0
                   && go.tag.StartsWith(startsWithStr, System.StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
