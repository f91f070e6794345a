/*
 * A Unity panel for editing an assembly's approach and return leads. Init copies the leads from
 * AssemblyContext.Assembly into one LeadField row per lead, fills the type dropdown with two
 * localized options, and wires the name, command, dropdown and add-button listeners. The rows live
 * in two lists, which set the panel heights and are used for selection and for name and command
 * lookups. Apply writes the rows back into the assembly in row order and then calls Clear, which
 * destroys the rows and empties the dropdown, so Init must run again before the panel is reused.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Presenters;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LeadsPanel : MonoBehaviour
{
    public enum LeadType
    {
        Approach,
        Return,
    }

    public RectTransform Content;

    public TMP_InputField NameField;
    public TMP_InputField CommandField;
    public TMP_Dropdown LeadTypeField;

    public Button AddLeadButton;

    public LeadField LeadFieldPrefab;

    public RectTransform ApproachLeadsHeader;
    public RectTransform ReturnLeadsHeader;

    public RectTransform ApproachLeadsPanelRectTransform;
    public RectTransform ReturnLeadsPanelRectTransform;

    /// <summary>
    /// Maps each lead type to the exact OptionData object placed in the dropdown. Lookups compare
    /// these objects by reference, so the type is found from the selected option object, not from
    /// its text or index.
    /// </summary>
    private readonly Dictionary<LeadType, TMP_Dropdown.OptionData> LeadTypeOptions =
        new Dictionary<LeadType, TMP_Dropdown.OptionData>();

    private List<LeadField> ApproachLeadsFieldList = new List<LeadField>();
    private List<LeadField> ReturnLeadsFieldList = new List<LeadField>();

    public bool IsInitialized { get; private set; }

    /// <summary>
    /// Set by a successful add-button press or by removing a row. Apply copies it to the assembly
    /// only when it is true, so it can never reset the assembly's own flag to false.
    /// </summary>
    private bool LeadsEditedManually;

    #region Init

    /// <summary>
    /// Apply does nothing until IsInitialized is set at the end of this method. Options are
    /// appended rather than replaced, so Clear must run before a second Init. Otherwise
    /// LeadTypeOptions.Add throws on the duplicate key.
    /// </summary>
    public async Task<bool> Init(List<MechanismPresenter> mechanisms)
    {
        LeadsEditedManually = false;

        // Default leads are generated only while the assembly has never been marked as manually
        // edited, so edits saved by Apply are not replaced by defaults.
        if (!AssemblyContext.Assembly.LeadsEditedManually)
        {
            AssemblyContext.Assembly.PrepareDefaultLeadsForRobots();
        }

        string approachTrString =
            await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextApproach);
        TMP_Dropdown.OptionData approachOption = new TMP_Dropdown.OptionData(approachTrString);

        string returnTrString =
            await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextReturn);
        TMP_Dropdown.OptionData returnOption = new TMP_Dropdown.OptionData(returnTrString);

        LeadTypeField.options.Add(approachOption);
        LeadTypeField.options.Add(returnOption);

        LeadTypeOptions.Add(LeadType.Approach, approachOption);
        LeadTypeOptions.Add(LeadType.Return, returnOption);

        // Rows are created in list order, which is also the order Apply writes them back in.
        foreach (ApproachLead item in AssemblyContext.Assembly.ApproachLeadList)
        {
            AddNewApproachLead(item);
        }

        foreach (ReturnLead returnItem in AssemblyContext.Assembly.ReturnLeadList)
        {
            AddNewReturnLead(returnItem);
        }

        // The add button is enabled only when both name and command are non-empty. Both listeners
        // test the same condition because either field may be the one edited last.
        NameField.onValueChanged.AddListener((a) =>
        {
            AddLeadButton.enabled = !string.IsNullOrEmpty(NameField.text) && !string.IsNullOrEmpty(CommandField.text);
        });
        CommandField.onValueChanged.AddListener((a) =>
        {
            AddLeadButton.enabled = !string.IsNullOrEmpty(NameField.text) && !string.IsNullOrEmpty(CommandField.text);
        });

        // Choosing a type pre-fills a default name from the row count of that type. With two
        // approach rows, for example, the name becomes PublicConstants.Approach followed by " 3".
        // The empty-options guard covers the dropdown after Clear has emptied it.
        LeadTypeField.onValueChanged.AddListener((a) =>
        {
            if (LeadTypeField.options.Count == 0)
            {
                return;
            }

            TMP_Dropdown.OptionData optionData = LeadTypeField.options[LeadTypeField.value];

            if (GetLeadTypeByOption(LeadTypeOptions, optionData, out LeadType finded))
            {
                if (finded == LeadType.Approach)
                {
                    NameField.text = PublicConstants.Approach + " " + (ApproachLeadsFieldList.Count + 1);
                }
                else if (finded == LeadType.Return)
                {
                    NameField.text = PublicConstants.Return + " " + (ReturnLeadsFieldList.Count + 1);
                }
            }
        });

        // The button adds or updates. If a row of the chosen type has the same name, ignoring
        // case, that row gets the new command. Otherwise a new lead is added only if no row of
        // that type already uses the command, ignoring case. A duplicate command adds nothing, yet
        // the fields are still cleared and the edit flag set.
        AddLeadButton.onClick.AddListener(() =>
        {
            string leadName = NameField.text;
            string command = CommandField.text;
            TMP_Dropdown.OptionData leadType = LeadTypeField.options[LeadTypeField.value];

            if (!string.IsNullOrEmpty(leadName) &&
                !string.IsNullOrEmpty(command) &&
                GetLeadTypeByOption(LeadTypeOptions, leadType, out LeadType finded))
            {
                if (finded == LeadType.Approach)
                {
                    LeadField existingApproachLeadField = FindExistingApproachLeadFieldByName(leadName);

                    if (existingApproachLeadField != null)
                    {
                        // The lead object is changed in place, so the new command reaches the
                        // assembly when Apply adds this same object back.
                        existingApproachLeadField.lead.Command = command;
                        existingApproachLeadField.UpdateFields();
                    }
                    else
                    {
                        ApproachLead newApproachLead = new ApproachLead(command, leadName);

                        // Если подвод с такой командой еще не был создан, то добавить новый подвод
                        if (!IsApproachLeadCommandExists(newApproachLead))
                        {
                            AddNewApproachLead(newApproachLead);
                        }
                    }
                }
                else if (finded == LeadType.Return)
                {
                    LeadField existingReturnLeadField = FindExistingReturnLeadFieldByName(leadName);

                    if (existingReturnLeadField != null)
                    {
                        existingReturnLeadField.lead.Command = command;
                        existingReturnLeadField.UpdateFields();
                    }
                    else
                    {
                        ReturnLead newReturnLead = new ReturnLead(command, leadName);

                        // Если отвод с такой командой еще не был создан, то добавить новый отвод
                        if (!IsReturnLeadCommandExists(newReturnLead))
                        {
                            AddNewReturnLead(newReturnLead);
                        }
                    }
                }

                ClearFields();
                LeadsEditedManually = true;
            }
        });

        ClearFields();

        IsInitialized = true;

        return true;
    }

    #endregion

    /// <summary>
    /// Commands are compared ignoring case, so "M10" and "m10" count as the same command.
    /// </summary>
    public bool IsApproachLeadCommandExists(ApproachLead approachlead)
    {
        foreach (LeadField lead in ApproachLeadsFieldList)
        {
            if (string.Equals(approachlead.Command, lead.lead.Command, System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    public bool IsReturnLeadCommandExists(ReturnLead returnLead)
    {
        foreach (LeadField lead in ReturnLeadsFieldList)
        {
            if (string.Equals(returnLead.Command, lead.lead.Command, System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the first approach row whose lead name matches ignoring case, or null if there is
    /// none.
    /// </summary>
    public LeadField FindExistingApproachLeadFieldByName(string approachLeadName)
    {
        foreach (LeadField lead in ApproachLeadsFieldList)
        {
            if (string.Equals(approachLeadName, lead.lead.Name, System.StringComparison.OrdinalIgnoreCase))
            {
                return lead;
            }
        }

        return null;
    }

    /// <summary>
    /// Same search as the approach version, over return rows only.
    /// </summary>
    public LeadField FindExistingReturnLeadFieldByName(string returnLeadName)
    {
        foreach (LeadField lead in ReturnLeadsFieldList)
        {
            if (string.Equals(returnLeadName, lead.lead.Name, System.StringComparison.OrdinalIgnoreCase))
            {
                return lead;
            }
        }

        return null;
    }

    /// <summary>
    /// Проверяет, существует ли отвод с таким же именем, как у переданного отвода.
    /// </summary>
    /// <param name="returnLead"></param>
    /// <returns>Возвращает true, если имя уже использовано.</returns>
    public bool IsReturnLeadNameExists(ReturnLead returnLead)
    {
        foreach (LeadField lead in ReturnLeadsFieldList)
        {
            if (string.Equals(returnLead.Name, lead.lead.Name, System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Linear search over the stored options. When nothing matches, finded stays Approach, so
    /// callers must check the return value before using it.
    /// </summary>
    private bool GetLeadTypeByOption(Dictionary<LeadType, TMP_Dropdown.OptionData> options,
        TMP_Dropdown.OptionData optionData, out LeadType finded)
    {
        bool hasFound = false;
        finded = LeadType.Approach;

        foreach (var option in options.Keys)
        {
            if (options[option] == optionData)
            {
                hasFound = true;
                finded = option;
                break;
            }
        }

        return hasFound;
    }

    #region Approach

    /// <summary>
    /// The remove and select handlers capture this row. Removing destroys its GameObject and
    /// recomputes panel heights. Selecting deselects every other row in both lists and copies this
    /// lead into the input fields, where the add button can update it by name.
    /// </summary>
    private void AddNewApproachLead(ApproachLead lead)
    {
        LeadField leadField = Instantiate(LeadFieldPrefab, ApproachLeadsPanelRectTransform);
        leadField.Init(lead);
        leadField.OnRemoveItemClick += () =>
        {
            ApproachLeadsFieldList.Remove(leadField);
            Destroy(leadField.gameObject);
            ResizePanel();
            LeadsEditedManually = true;
        };

        leadField.OnLeadSelected += (itemTarget) =>
        {
            UnSelectAllApproachItems(leadField);
            UnSelectAllReturnItems(leadField);
            FillFields(leadField);
        };

        ApproachLeadsFieldList.Add(leadField);
        ResizePanel();
    }

    #endregion

    #region Return

    /// <summary>
    /// Mirrors AddNewApproachLead, but parents the row under the return panel and tracks it in the
    /// return list.
    /// </summary>
    private void AddNewReturnLead(ReturnLead lead)
    {
        LeadField leadField = Instantiate(LeadFieldPrefab, ReturnLeadsPanelRectTransform);
        leadField.Init(lead);
        leadField.OnRemoveItemClick += () =>
        {
            ReturnLeadsFieldList.Remove(leadField);
            Destroy(leadField.gameObject);
            ResizePanel();
            LeadsEditedManually = true;
        };

        leadField.OnLeadSelected += (itemTarget) =>
        {
            UnSelectAllApproachItems(leadField);
            UnSelectAllReturnItems(leadField);
            FillFields(leadField);
        };

        ReturnLeadsFieldList.Add(leadField);
        ResizePanel();
    }

    #endregion

    #region Utils

    /// <summary>
    /// The dropdown is set first by looking up the stored option's index. Changing its value can
    /// run the listener that writes a default name, so the lead's own name and command must be
    /// assigned afterwards.
    /// </summary>
    private void FillFields(LeadField leadField)
    {
        if (leadField.lead is ApproachLead)
        {
            if (LeadTypeOptions.TryGetValue(LeadType.Approach, out TMP_Dropdown.OptionData approachOption))
            {
                int approachIndex = LeadTypeField.options.IndexOf(approachOption);
                LeadTypeField.value = approachIndex;
            }
        }
        else if (leadField.lead is ReturnLead &&
                 LeadTypeOptions.TryGetValue(LeadType.Return, out TMP_Dropdown.OptionData returnOption))
        {
            int returnIndex = LeadTypeField.options.IndexOf(returnOption);
            LeadTypeField.value = returnIndex;
        }

        NameField.text = leadField.lead.Name;
        CommandField.text = leadField.lead.Command;
    }

    /// <summary>
    /// When this returns, NameField holds the default approach name rather than staying empty,
    /// because the dropdown reset reruns the name listener.
    /// </summary>
    public void ClearFields()
    {
        NameField.text = "";
        CommandField.text = "";
        ClearDropDownSelection();
    }

    /// <summary>
    /// Selects option 0, which is Approach because Init adds it first. The listener is invoked
    /// explicitly because assigning a value that is already current does not raise the event.
    /// </summary>
    public void ClearDropDownSelection()
    {
        LeadTypeField.value = 0; // Выбирает первый элемент списка
        LeadTypeField.onValueChanged.Invoke(0);
    }

    #endregion

    /// <summary>
    /// Same reference-based reverse lookup as GetLeadTypeByOption, but for Node keys. finded is
    /// null when nothing matches.
    /// </summary>
    private bool GetNodeByOption(Dictionary<Node, TMP_Dropdown.OptionData> options, TMP_Dropdown.OptionData optionData,
        out Node finded)
    {
        bool hasFound = false;
        finded = null;

        foreach (Node option in options.Keys)
        {
            if (options[option] == optionData)
            {
                hasFound = true;
                finded = option;
                break;
            }
        }

        return hasFound;
    }

    /// <summary>
    /// Does nothing unless Init has completed since the last Clear, so a second Apply in a row is
    /// ignored. The assembly lists are rebuilt from the rows in display order, and the data-changed
    /// event is raised last so that listeners see the final lists and flag.
    /// </summary>
    public void Apply()
    {
        if (IsInitialized)
        {
            // предполагаем, что все подводы/отводы всегда заранее создаются с одним и тем же именем для одних и тех же позиций робота
            AssemblyContext.Assembly.ApproachLeadList.Clear();
            AssemblyContext.Assembly.ReturnLeadList.Clear();

            foreach (LeadField lead in ApproachLeadsFieldList)
            {
                AssemblyContext.Assembly.AddApproachLead((ApproachLead)lead.lead);
            }

            foreach (LeadField lead in ReturnLeadsFieldList)
            {
                AssemblyContext.Assembly.AddReturnLead((ReturnLead)lead.lead);
            }

            // Runs after the rows are read, because Clear destroys them and empties both lists.
            Clear();

            if (LeadsEditedManually)
            {
                AssemblyContext.Assembly.LeadsEditedManually = true;
            }

            AssemblyContext.Assembly.InvokeDataChanged();
        }
    }

    /// <summary>
    /// Resets IsInitialized first. It removes the option entries from both the dictionary and the
    /// dropdown so the next Init can add them again without a duplicate-key failure.
    /// </summary>
    public void Clear()
    {
        IsInitialized = false;
        foreach (LeadField item in ApproachLeadsFieldList)
        {
            Destroy(item.gameObject);
        }

        ApproachLeadsFieldList.Clear();

        foreach (LeadField item in ReturnLeadsFieldList)
        {
            Destroy(item.gameObject);
        }

        ReturnLeadsFieldList.Clear();

        LeadTypeOptions.Clear();
        LeadTypeField.options.Clear();
    }

    /// <summary>
    /// Height is the header height plus the prefab row height times the row count. For example, a
    /// 40 header, 30 rows and three entries give 130. Widths are kept as they are.
    /// </summary>
    private void ResizePanel()
    {
        RectTransform rectTransform = LeadFieldPrefab.GetComponent<RectTransform>();
        ApproachLeadsPanelRectTransform.sizeDelta = new Vector2(
            ApproachLeadsPanelRectTransform.sizeDelta.x,
            ApproachLeadsHeader.rect.height + rectTransform.rect.height * ApproachLeadsFieldList.Count
        );

        ReturnLeadsPanelRectTransform.sizeDelta = new Vector2(
            ReturnLeadsPanelRectTransform.sizeDelta.x,
            ReturnLeadsHeader.rect.height + rectTransform.rect.height * ReturnLeadsFieldList.Count
        );
    }

    /// <summary>
    /// With the default null argument, every approach row is deselected.
    /// </summary>
    private void UnSelectAllApproachItems(LeadField exclude = null)
    {
        foreach (LeadField leadField in ApproachLeadsFieldList)
        {
            if (leadField != exclude)
            {
                leadField.UnSelect();
            }
        }
    }

    private void UnSelectAllReturnItems(LeadField exclude = null)
    {
        foreach (LeadField leadField in ReturnLeadsFieldList)
        {
            if (leadField != exclude)
            {
                leadField.UnSelect();
            }
        }
    }

    /// <summary>
    /// Deselects rows in both lists whose Target is the given transform. Rows with other targets
    /// keep their selection.
    /// </summary>
    public void UnSelect(Transform target)
    {
        foreach (LeadField leadField in ApproachLeadsFieldList)
        {
            if (leadField.Target == target)
            {
                leadField.UnSelect();
            }
        }

        foreach (LeadField leadField in ReturnLeadsFieldList)
        {
            if (leadField.Target == target)
            {
                leadField.UnSelect();
            }
        }
    }
}
