/*
 * Keeps a list of ConnectionPlaceItem rows, one per ConnectionPlace, and passes row selection,
 * removal and renaming on to whoever assigns the public callbacks. Init stores the frame-creation
 * and object-lookup delegates, builds rows for the starting places, makes the first row and the
 * listed places non-removable, then sizes and shows the panel. AddNewFrame awaits the stored
 * delegate for a new place and appends a row for it. When a row's type changes, a mill tool is
 * added under the place's object or removed from it. Clear undoes Init and drops all callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assets.Scripts.Model.Connectors;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EditConnectionsPanel : MonoBehaviour
{
    public RectTransform PanelRectTransform;
    public RectTransform Header;
    public ConnectionPlaceItem ConnectionPlaceItemTemplate;

    public UnityAction<ConnectionPlace> OnItemSelected;

    public UnityAction<ConnectionPlace> OnItemRemoved;

    public UnityAction<ConnectionPlace, string> OnItemNameChanged;

    public bool IsEditableConnectorsEquipment = true;

    public bool IsEditableConnectorsCaption = true;

    private List<ConnectionPlaceItem> Items = new List<ConnectionPlaceItem>();

    /// <summary>
    /// Pairs each place with the mill tool object created under it, so the tool can be found again
    /// when the equipment changes away from Tool or the panel is cleared.
    /// </summary>
    private List<(ConnectionPlace, GameObject)> AddedConnPlacesTools = new List<(ConnectionPlace, GameObject)>();

    private Func<Task<ConnectionPlace>> OnFrameAdded;

    private Func<ConnectionPlace, GameObject> GetConnPlaceGO;


    public void Init(
        List<ConnectionPlace> startConnPlaces,
        List<ConnectionPlace> nonRemovableItems,
        Func<Task<ConnectionPlace>> onFrameAdded,
        Func<ConnectionPlace, GameObject> getConnPlaceGO
    )
    {
        OnFrameAdded = onFrameAdded;
        GetConnPlaceGO = getConnPlaceGO;

        foreach (var startConnPlace in startConnPlaces)
        {
            AddNewFrameItem(startConnPlace);
        }

        if (Items.Count > 0)
        {
            // AddNewFrameItem selects each row as it is added, so the first row is selected again
            // here once all rows exist.
            Items[0].Select();
            Items[0].ChangeRemovableParam(false);
        }

        DisableRemoving(nonRemovableItems);

        Resize();

        gameObject.SetActive(true);
    }

    public void Clear()
    {
        // The Unity bool check skips hiding when the panel's GameObject has already been
        // destroyed.
        if (gameObject)
        {
            gameObject.SetActive(false);
        }

        foreach (var item in Items)
        {
            Destroy(item.gameObject);
        }

        foreach ((ConnectionPlace _, GameObject go) in AddedConnPlacesTools)
        {
            Destroy(go);
        }

        Items.Clear();
        AddedConnPlacesTools.Clear();

        // With these null, AddNewFrame and HandleConnectorTypeChanging return early until Init
        // runs again.
        OnFrameAdded = null;
        GetConnPlaceGO = null;
        
        OnItemSelected = null;
        OnItemRemoved = null;
        OnItemNameChanged = null;
    }

    private void HandleConnectorTypeChanging(ConnectionPlace connPlace)
    {
        if (!connPlace || GetConnPlaceGO == null)
        {
            return;
        }
            
        var targetGO = GetConnPlaceGO(connPlace);

        if (targetGO)
        {
            // Tool equipment gets a new mill tool under the place's object, and any other
            // equipment destroys the tool tracked for this place.
            if (connPlace.Equipment == ConnectionPlace.ConnectableEquipment.Tool)
            {
                var mill = Instantiate(PrefabsContext.Instance.MillToolPrefab, targetGO.transform);

                AddedConnPlacesTools.Add((connPlace, mill));
            }
            else
            {
                // List.Find returns a default tuple with both items null when no pair matches, so
                // the check below skips the destroy in that case.
                var connPlaceGOContainer =
                    AddedConnPlacesTools.Find(conTarget => conTarget.Item1 == connPlace);

                if (connPlaceGOContainer.Item1 != null || connPlaceGOContainer.Item2 != null)
                {
                    Destroy(connPlaceGOContainer.Item2);
                    AddedConnPlacesTools.Remove(connPlaceGOContainer);
                }    
            }
        }
    }

    public async void AddNewFrame()
    {
        if (OnFrameAdded == null)
        {
            return;
        }

        var addedConnPlace = await OnFrameAdded?.Invoke();

        // A null or destroyed place leaves the list and panel size unchanged.
        if (!addedConnPlace)
        {
            return;
        }

        AddNewFrameItem(addedConnPlace);

        Resize();
    }

    public void Select(ConnectionPlace target)
    {
        foreach (var item in Items)
        {
            if (item.Target == target)
            {
                item.Select();
            }
        }
    }

    public void UnSelectAll()
    {
        foreach (var item in Items.Where(item => item.IsSelected))
        {
            item.UnSelect();
        }
    }

    public void DisableRemoving(List<ConnectionPlace> items)
    {
        foreach (var cur in items)
        {
            var item = Items.Find(curItemTarget => curItemTarget.Target == cur);

            if (item)
            {
                item.ChangeRemovableParam(false);
            }
        }
    }

    private void AddNewFrameItem(ConnectionPlace addedConnPlace)
    {
        var newItem = Instantiate(ConnectionPlaceItemTemplate, transform);
        // Sibling index 1 puts each new row directly after the first child under this transform,
        // so newer rows appear above older ones.
        newItem.transform.SetSiblingIndex(1);
        newItem.Init(addedConnPlace, IsEditableConnectorsCaption, IsEditableConnectorsEquipment);
        newItem.gameObject.SetActive(true);

        newItem.OnRemoveItemClick += itemTarget =>
        {
            // Listeners are notified before the row is dropped from Items and destroyed, and the
            // panel then shrinks by one row.
            OnItemRemoved?.Invoke(itemTarget);

            Items.Remove(newItem);
            Destroy(newItem.gameObject);
            Resize();
        };

        newItem.OnSelected += itemTarget =>
        {
            // Selection through a row unselects every other row first.
            UnSelectAllItems(newItem);
            OnItemSelected?.Invoke(itemTarget);
        };

        newItem.OnNameChanged += (itemTarget, name) => { OnItemNameChanged?.Invoke(itemTarget, name); };
        
        newItem.OnTypeChanged += itemTarget =>
        {
            HandleConnectorTypeChanging(itemTarget);
        };
            
        Items.Add(newItem);
        newItem.Select();
        
        // Applies the place's current equipment right away, so a place that already uses Tool gets
        // its mill tool when the row is created.
        HandleConnectorTypeChanging(addedConnPlace);
    }

    private void UnSelectAllItems(ConnectionPlaceItem exclude = null)
    {
        foreach (var item in Items)
        {
            if (item != exclude)
            {
                item.UnSelect();
            }
        }
    }

    private void Resize()
    {
        // Height is the header plus one template row per item; with a 40 header, 30 rows and 3
        // items the panel becomes 130 high, keeping its width.
        var itemHeight = ConnectionPlaceItemTemplate.GetComponent<RectTransform>();
        PanelRectTransform.sizeDelta = new Vector2(PanelRectTransform.sizeDelta.x,
            Header.rect.height + itemHeight.rect.height * Items.Count);
    }

    private void OnDestroy()
    {
        foreach (var item in Items)
        {
            // Destroys each row's ConnectionPlaceItem component when the panel is destroyed, then
            // empties the list.
            Destroy(item);
        }

        Items.Clear();
    }
}
