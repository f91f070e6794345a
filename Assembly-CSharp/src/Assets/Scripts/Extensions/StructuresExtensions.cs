/*
 * Gathers independent helpers for shortening strings, grouping .osd files by size, working with
 * arrays, wiring UI events, looking up enums by name and filtering raycast hits by tag. The
 * methods share no state. ScrollToBottom is a coroutine and only runs when started with
 * StartCoroutine.
 */
using Assets.Scripts.Controller;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.IO;
using System.Linq;

namespace Assets.Scripts.Extensions
{
    public static class StructuresExtensions
    {
        /// <summary>
        /// Null or empty input gives an empty string. Longer names are cut to maxCharsCnt
        /// characters, and addDots appends "...", so "ABCDEFGHIJ" with 4 and true gives "ABCD...".
        /// </summary>
        public static string CheckLength(this string name, int maxCharsCnt = 24, bool addDots = false)
        {
            string newName = "";
            if (name != null && name.Length > 0)
            {
                newName = name.Length > maxCharsCnt ? (name.Substring(0, maxCharsCnt) + (addDots ? "..." : "")) : name;
            }

            return newName;
        }

        /// <summary>
        /// Replaces one backslash-delimited folder at a time with "...", working from the left,
        /// until the path fits or nothing more changes. FindPhraseStartEnd skips gaps of three
        /// characters, such as an earlier "..." or any three-letter folder, and never uses a
        /// backslash at index 0. Example: "C:\Users\Name\Docs\file.osd" (27 chars) with a limit of
        /// 25 becomes "C:\...\Name\Docs\file.osd".
        /// </summary>
        public static string CutPath(this string path, int maxLength)
        {
            (int, int) FindPhraseStartEnd(string str, int offset)
            {
                int prefixIndex = str.IndexOf(@"\", offset);

                if (prefixIndex > 0)
                {
                    int sufixIndex = str.IndexOf(@"\", prefixIndex + 1);

                    if (sufixIndex > 0)
                    {
                        if (sufixIndex - prefixIndex == 4)
                        {
                            return FindPhraseStartEnd(str, sufixIndex);
                        }
                        else
                        {
                            return (prefixIndex, sufixIndex);
                        }
                    }
                }

                return (0, 0);
            }

            while (path.Length > maxLength)
            {
                var oldPath = path;

                (int, int) index = FindPhraseStartEnd(path, 1);
                if (index.Item1 > 0 && index.Item2 > 0)
                {
                    path = path.Substring(0, index.Item1 + 1) + "..." + path.Substring(index.Item2, path.Length - index.Item2);
                }


                // Tratamento para evitar loops infinitos.
                if (path.Length == oldPath.Length) break;
            }

            return path;
        }

        /// <summary>
        /// Holds files that share one byte size; Dispose sets Size to -1 and clears Files.
        /// </summary>
        public class OSDFileSizeGroup : IDisposable
        {
            public long Size;
            public List<string> Files = new List<string>();

            public OSDFileSizeGroup(long size, string file)
            {
                this.Size = size;
                this.Files.Add(file);
            }

            public void Dispose()
            {
                this.Size = -1;
                this.Files.Clear();
            }
        }

        /// <summary>
        /// Keeps names that end in .osd in any case and groups them by file length with a linear
        /// search. Only groups of two or more files are returned, and null or empty input gives an
        /// empty list.
        /// </summary>
        public static List<OSDFileSizeGroup> GetGroupedOSDFilesBySize(this string[] files)
        {
            List<OSDFileSizeGroup> fileSizeKeyey = new List<OSDFileSizeGroup>();

            if (files == null || files.Length == 0) return fileSizeKeyey;

            foreach (var file in files)
            {
                if (!file.EndsWith(".osd", StringComparison.CurrentCultureIgnoreCase)) continue;

                var fi = new FileInfo(file);

                OSDFileSizeGroup fileSizeG = fileSizeKeyey.Find((f) => f.Size == fi.Length);

                if (fileSizeG != null)
                {
                    fileSizeG.Files.Add(file);
                }
                else
                {
                    fileSizeKeyey.Add(new OSDFileSizeGroup(fi.Length, file));
                }
            }

            return fileSizeKeyey.FindAll(g => g.Files.Count > 1);
        }

        /// <summary>
        /// Appends the reversed array to the original, so every triangle repeats with the opposite
        /// winding: [0,1,2] becomes [0,1,2,2,1,0].
        /// </summary>
        public static int[] InvertedItems(this int[] triangles)
        {
            List<int> newTriangles = new List<int>();
            newTriangles.AddRange(triangles);
            newTriangles.AddRange(triangles.Reverse());

            return newTriangles.ToArray();
        }

        /// <summary>
        /// Grows the array, then shifts the tail right starting from the end so nothing is
        /// overwritten before it moves. startIndex must lie between 0 and the old length. Example:
        /// [a,b,c], 1, [x,y] gives [a,b,c,b,c] after the shift and [a,x,y,b,c] after the copy.
        /// </summary>
        public static void InsertOtherArray<T>(ref T[] destinationArr, int startIndex, T[] otherArr)
        {
            Array.Resize(ref destinationArr, destinationArr.Length + otherArr.Length);

            for (int i = destinationArr.Length - 1; i >= startIndex + otherArr.Length; i--)
            {
                destinationArr[i] = destinationArr[i - otherArr.Length];
            }

            Array.Copy(otherArr, 0, destinationArr, startIndex, otherArr.Length);
        }

        /// <summary>
        /// Each call adds a new entry. The data is cast to PointerEventData, so the event type must
        /// deliver pointer data or the cast throws.
        /// </summary>
        public static void AddListener(this EventTrigger trigger, EventTriggerType eventType, Action<PointerEventData> listener)
        {
            var entry = new EventTrigger.Entry();
            entry.eventID = eventType;
            entry.callback.AddListener((data) => { listener((PointerEventData)data); });
            trigger.triggers.Add(entry);
        }

        /// <summary>
        /// Replacing onClick drops all earlier listeners, including those set in the Inspector; a
        /// null button is ignored.
        /// </summary>
        public static void ResetAndAddOnClickEvent(this Button btn, UnityAction unityAction)
        {
            if (btn != null)
            {
                btn.onClick = new Button.ButtonClickedEvent();
                btn.onClick.AddListener(unityAction);
            }
        }

        /// <summary>
        /// Returns preferredWidth, forcing a mesh update first when textInfo is missing. The length
        /// × 7 estimate survives only if a later step throws, exceptions are swallowed, and a null
        /// component gives 0.
        /// </summary>
        public static float GetPreferedWidthSafely(this TMP_Text tmp_Text)
        {
            float value = 0;
            try
            {
                if (tmp_Text)
                {
                    if (tmp_Text.text != null)
                    {
                        value = (tmp_Text.text.Length * 7);
                    }

                    if (tmp_Text.textInfo == null)
                    {
                        tmp_Text.ForceMeshUpdate();
                    }

                    value = tmp_Text.preferredWidth;
                }
            }
            catch (Exception)
            {

            }

            return value;
        }

        /// <summary>
        /// Compares lowercased names. Null, empty or unmatched input gives default(T), the zero
        /// value, which may itself be a member; a T that is not an enum makes Enum.GetValues throw.
        /// </summary>
        public static T GetEnumFromString<T>(this string typeName)
        {
            if (typeName == null || typeName.Length == 0) return default;

            foreach (T type in Enum.GetValues(typeof(T)))
            {
                if (type.ToString().ToLower().Equals(typeName.ToLower()))
                {
                    return type;
                }
            }

            return default;
        }

        /// <summary>
        /// Returns the first hit in array order, not the nearest, whose collider tag matches
        /// without regard to case.
        /// </summary>
        public static bool ContainsTag(this RaycastHit[] raycastHits, string tag, out RaycastHit firstFinded)
        {
            bool contains = false;

            firstFinded = default;

            if (raycastHits == null || raycastHits.Length == 0 || tag == null || tag.Length == 0) return contains;

            foreach (var hit in raycastHits)
            {
                if (hit.collider.tag.ToLower().Equals(tag.ToLower()))
                {
                    firstFinded = hit;
                    return true;
                }
            }

            return contains;
        }

        /// <summary>
        /// Only filters by tag without regard to case and keeps the array's order; ordering by
        /// distance is done in SortHitsByDistance.
        /// </summary>
        public static List<RaycastHit> SortHits(this RaycastHit[] raycastHits, string tag)
        {
            List<RaycastHit> sortedHits = new List<RaycastHit>();

            if (raycastHits == null || raycastHits.Length == 0 || tag == null || tag.Length == 0) return sortedHits;

            foreach (var desloc in raycastHits)
            {
                if (desloc.collider.tag.ToLower().Equals(tag.ToLower()))
                {
                    sortedHits.Add(desloc);
                }
            }

            return sortedHits;
        }

        public static List<RaycastHit> SortHitsByDistance(this RaycastHit[] raycastHits, string tag, bool ascending = true)
        {

            List<RaycastHit> sortedHits = raycastHits.SortHits(tag);

            if (sortedHits.Count > 0)
            {
                // List.Sort is not stable, so hits at equal distance can come back in any order.
                sortedHits.Sort((item1, item2) =>
                {
                    if (ascending)
                    {
                        if (item1.distance < item2.distance) return -1;
                        else if (item1.distance > item2.distance) return 1;
                    }
                    else
                    {
                        if (item1.distance > item2.distance) return -1;
                        else if (item1.distance < item2.distance) return 1;
                    }

                    return 0;
                });
            }

            return sortedHits;
        }

        public static IEnumerator ScrollToBottom(this ScrollRect scrollRect)
        {
            // Waiting for the end of the frame lets layout settle first. A value of 0 is the
            // bottom for a default bottom-to-top scrollbar, and verticalScrollbar must be
            // assigned.
            yield return new WaitForEndOfFrame();

            scrollRect.verticalScrollbar.value = 0f;

            Canvas.ForceUpdateCanvases();
        }
    }
}
