/*
 * Manages a pair of load buttons and a hover popup of recently opened scheme files. Update runs
 * two timers. Hovering over the load button for more than 0.6 seconds shows the popup. Once it is
 * shown, more than 0.6 seconds with the pointer outside both button and popup, or a left click
 * outside the popup, hides it. Each popup index maps to a full file path through RecentIdxPaths,
 * which is built by PrepareRecentSchemasData; MainMenuController uses that method as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Common.Utils;
using System.IO;
using Assets.Scripts.Extensions;
using UnityEngine.EventSystems;
using Assets.Scripts.Controller.Component.UI.Tooltip;

public class LoadMenuController : MonoBehaviour
{
    public Button BtnLoadScheme;
    public Button BtnOpenFile;
    public PopupPanel LoadPopup;
    public bool IsMouseOvered { get; private set; }

    // To show popup with recently opened scheme files
    private float TotalTimeIsMouseOvered = 0f;
    private readonly float ShowLoadPopupMaxTime = 0.6f;
    private float TotalTimeIsMousNotOvered = 0f;
    private readonly float HideLoadPopupMaxTime = 0.6f;
    /// <summary>
    /// Keys are popup item indices and values are full paths, because the popup itself shows only
    /// file names.
    /// </summary>
    private Dictionary<int, string> RecentIdxPaths = new Dictionary<int, string>();

    /// <summary>
    /// The popup's parent object, shown and hidden together with the popup.
    /// </summary>
    private GameObject LoadPopupArrowUp => LoadPopup.gameObject.transform.parent.gameObject;

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the controller and exactly one of the two buttons.
    /// </summary>
    public void ChangeBtnLoadMode(bool isLoadScheme)
    {
        Show();
        if (isLoadScheme)
        {
            BtnLoadScheme.gameObject.SetActive(true);
            BtnOpenFile.gameObject.SetActive(false);
        }
        else
        {
            BtnLoadScheme.gameObject.SetActive(false);
            BtnOpenFile.gameObject.SetActive(true);
        }
    }

    private void Start()
    {
        BtnLoadScheme.onClick.AddListener(() =>
        {
            EventSystem.current.SetSelectedGameObject(null);
            UIContext.MainScene?.OpenSchemeFile();
            // Resetting the hover timer after a click means the popup needs another full 0.6
            // seconds of hovering before it appears.
            TotalTimeIsMouseOvered = 0f;
        });
        BtnOpenFile.onClick.AddListener(() =>
        {
            EventSystem.current.SetSelectedGameObject(null);
            UIContext.MainScene?.AddFile();
        });
        LoadPopup.OnPopupItemSelected += async (item) =>
        {
            // An index without a stored path imports nothing, but the popup is still hidden.
            if (RecentIdxPaths.TryGetValue(item, out string schemePath))
            {
                await UIContext.MainScene?.ImportFromXML(schemePath, false);
            }
            HideRecentPopup();
        };
    }

    private void ShowRecentPopup()
    {
        // Returning early keeps the items and paths from being rebuilt while the popup is open.
        if (LoadPopup.IsVisible())
            return;

        var (items, idxPaths) = PrepareRecentSchemasData();
        // With no recent schemes nothing is shown. The hover timer then resets on the next frame
        // and tries again after another 0.6 seconds.
        if (items != null && items.Length > 0 && idxPaths != null)
        {
            LoadPopup.Items = items;
            RecentIdxPaths = idxPaths;
            if (LoadPopup.IsInitialized)
            {
                LoadPopup.ReInit();
            }
            LoadPopupArrowUp.SetActive(true);
            LoadPopup.Show();
        }
    }

    private void HideRecentPopup()
    {
        LoadPopupArrowUp.SetActive(false);
        LoadPopup.Hide();
    }

    private void Update()
    {
        Vector3 mouse = Input.mousePosition;
        if (LoadPopup.IsVisible())
        {
            // The counter only grows while it is at most 0.6 and the pointer is outside both
            // areas; moving back inside resets it. A value above 0.6 left from the last hide is
            // also reset here on the first visible frame, before the hide check below reads it.
            if (TotalTimeIsMousNotOvered <= HideLoadPopupMaxTime && !IsPointerInsideBtnLoad(mouse) && !IsPointerInsideLoadPopup(mouse))
            {
                TotalTimeIsMousNotOvered += Time.deltaTime;
            }
            else
            {
                TotalTimeIsMousNotOvered = 0f;
            }

            // A left click outside the popup hides it at once, even when the click is on the load
            // button.
            if (TotalTimeIsMousNotOvered > HideLoadPopupMaxTime || (!IsPointerInsideLoadPopup(mouse) && Input.GetMouseButtonDown(0)))
            {
                HideRecentPopup();
            }
        }
        else
        {
            // At 60 frames per second, each frame adds about 0.0167, so 37 frames of steady
            // hovering are needed to pass 0.6 seconds.
            if (TotalTimeIsMouseOvered <= ShowLoadPopupMaxTime && IsPointerInsideBtnLoad(mouse))
            {
                TotalTimeIsMouseOvered += Time.deltaTime;
            }
            else
            {
                TotalTimeIsMouseOvered = 0f;
            }

            if (TotalTimeIsMouseOvered > ShowLoadPopupMaxTime)
            {
                ShowRecentPopup();
            }
        }
    }

    public static (string[], Dictionary<int, string>) PrepareRecentSchemasData()
    {
        var idxPaths = new Dictionary<int, string>();
        // With no entries, an empty array and an empty dictionary are returned, so callers never
        // receive null.
        string[] items = new string[0];
        var lastOpenedSchemas = SettingsContext.Instance.Settings.GetExistsLastOpenedSchemas();
        if (lastOpenedSchemas.Count > 0)
        {
            idxPaths.Clear();
            items = new string[lastOpenedSchemas.Count];
            for (int i = 0; i < items.Length; i++)
            {
                string path = lastOpenedSchemas[i];
                idxPaths.Add(i, path); // Store paths
                // Only the file name is displayed; the full path stays in the dictionary under the
                // same index.
                items[i] = Path.GetFileName(path);
            }
        }

        return (items, idxPaths);
    }

    // Мы находимся над кнопкой кнопка Load
    private bool IsPointerInsideBtnLoad(Vector3 mouse)
    {
        return BtnLoadScheme.gameObject.GetUIObjectRect().Contains(mouse);
    }

    private bool IsPointerInsideLoadPopup(Vector3 mouse)
    {
        return LoadPopup.gameObject.GetUIObjectRect().Contains(mouse);
    }
}
