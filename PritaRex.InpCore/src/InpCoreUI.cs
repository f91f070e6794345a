/*
 * Bridges managed code to a native UI library. Static P/Invoke entry points start and stop an
 * application object, and a wrapper class attaches to it lazily and runs it on first use. An
 * input-box builder assembles a tree of typed property nodes, which the native property inspector
 * shows. Callers get an InputBox from CreateInputBox, add groups and properties, then call Show,
 * which passes the root node to the inspector through an iterator. Each property node keeps a
 * value and a callback; for string nodes, assigning Value stores it and passes it to the callback.
 */
using System;
using System.Runtime.InteropServices;

namespace PritaRex.InpCore;

internal static class InpCoreUI
{
    /// <summary>
    /// Returns a raw IUnknown pointer, which Attach wraps as a typed COM object.
    /// </summary>
    [DllImport("..\\Bin64\\InpCoreUI.dll")]
    public static extern nint InitInpCoreUIApplication();

    [DllImport("..\\Bin64\\InpCoreUI.dll")]
    public static extern void FinalizeInpCoreUIApplication(nint AppPtr);

    [DllImport("user32")]
    public static extern bool SetProcessDpiAwarenessContext(nint value);

    /// <summary>
    /// Windows context handle value, passed as nint through the implicit int conversion.
    /// </summary>
    public static int DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2 = -4;
}

internal class InpCoreUIApplication : IDisposable
{
    /// <summary>
    /// Null until Attach succeeds and again after Detach.
    /// </summary>
    private PritaRex.STInpCoreUI.IST_InpCoreUIApplication App;
    /// <summary>
    /// True from Run until Terminate, so the native app is started at most once per run.
    /// </summary>
    private bool IsRunning;

    /// <summary>
    /// Closes a running app before detaching, so Terminate is sent while the COM object is still
    /// held.
    /// </summary>
    public void Dispose()
    {
        if (IsRunning)
            Close();
        Detach();
    }

    private bool Attached => App != null;

    /// <summary>
    /// Repeated calls return true without initialising again. On Windows 10 or later the process is
    /// first made per-monitor DPI aware, so that setting is in place before the native application
    /// is created.
    /// </summary>
    public bool Attach()
    {
        if (App == null)
        {
            if (Environment.OSVersion.Version.Major >= 10)
                InpCoreUI.SetProcessDpiAwarenessContext(InpCoreUI.DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2);
            nint AppUnkPtr = InpCoreUI.InitInpCoreUIApplication();
            App = (PritaRex.STInpCoreUI.IST_InpCoreUIApplication)Marshal.GetTypedObjectForIUnknown(AppUnkPtr, typeof(PritaRex.STInpCoreUI.IST_InpCoreUIApplication));
        }
        return App != null;
    }

    /// <summary>
    /// Takes an IUnknown pointer for the wrapper and clears App before handing the pointer to the
    /// native finalizer, so Attached reads false from then on.
    /// </summary>
    public void Detach()
    {
        if (App != null)
        {
            nint AppUnkPtr = Marshal.GetIUnknownForObject(App);
            App = null;
            InpCoreUI.FinalizeInpCoreUIApplication(AppUnkPtr);
        }
    }

    /// <summary>
    /// Attaches on demand; if attaching fails it returns with IsRunning still false. IsRunning is
    /// set before App.Run so that later calls from CreateInputBox and ShowPropInspector do not
    /// start the app again.
    /// </summary>
    private void Run()
    {
        if (IsRunning) return;
        if (!Attached && !Attach()) return;
        IsRunning = true;
        App.Run();
    }

    public void Close()
    {
        if (!IsRunning) return;
        Terminate();
    }

    /// <summary>
    /// Clears the flag before asking the native app to terminate.
    /// </summary>
    private void Terminate()
    {
        IsRunning = false;
        App.Terminate();
    }

    /// <summary>
    /// Starts the native app on first use; each call returns a new, empty builder bound to this
    /// wrapper.
    /// </summary>
    public SCPostprocessor.IInputBox CreateInputBox()
    {
        if (!IsRunning)
            Run();
        return new InputBox(this);
    }

    public void ShowPropInspector(string WinCaption, PritaRex.STCustomPropTypes.IST_CustomPropIterator PropIterator)
    {
        if (!IsRunning)
            Run();
        App.ShowPropInspector(WinCaption, PropIterator);
    }
}

internal class InputBox : SCPostprocessor.IInputBox
{
    InpCoreUIApplication fUIApp;
    /// <summary>
    /// fCurGroup is where the Add methods attach new nodes; it is either fRoot or the group from
    /// the latest StartGroup.
    /// </summary>
    STCustomProp fRoot, fCurGroup;

    /// <summary>
    /// Starts with an empty root group as the current group and a default window caption.
    /// </summary>
    public InputBox(InpCoreUIApplication uiApp)
    {
        fUIApp = uiApp;
        fRoot = new STCustomProp();
        fRoot.Caption = "Root";
        fRoot.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_GROUP;
        fCurGroup = fRoot;
        WindowCaption = "Input data";
    }

    /// <summary>
    /// Passes the whole tree, from the root, to the inspector along with the current caption.
    /// </summary>
    public void Show()
    {
        STCustomPropIterator Iter = new STCustomPropIterator(fRoot);
        fUIApp.ShowPropInspector(WindowCaption, Iter);
    }

    public string WindowCaption { get; set; }

    /// <summary>
    /// Groups always go directly under the root, so they don't nest: calling StartGroup twice makes
    /// two sibling groups, and the second becomes current. The group node itself is returned as the
    /// caller's handle.
    /// </summary>
    public SCPostprocessor.IInputBoxProperty StartGroup(string caption)
    {
        STCustomProp Group = new STCustomProp();
        Group.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_GROUP;
        Group.Caption = caption;
        fRoot.AddChild(Group);
        fCurGroup = Group;
        return Group;
    }

    /// <summary>
    /// Later properties go to the root until the next StartGroup.
    /// </summary>
    public void CloseGroup()
    {
        fCurGroup = fRoot;
    }

    /// <summary>
    /// Value is assigned before ValueSetter, so the STStringCustomProp setter does not send the
    /// starting value back to the caller, while later assignments do.
    /// </summary>
    public SCPostprocessor.IInputBoxProperty AddStringProp(string caption, String value, SCPostprocessor.InputBoxValueSetter<string> valueSetter)
    {
        STStringCustomProp Prop = new STStringCustomProp();
        Prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_STR;
        Prop.Caption = caption;
        Prop.Value = value;
        Prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(Prop);
        return Prop;
    }

    /// <summary>
    /// Each possible value is both the caption and the value of its item, and the items are added
    /// before Value is set.
    /// </summary>
    public SCPostprocessor.IInputBoxProperty AddStringProp(string caption, String value, SCPostprocessor.InputBoxValueSetter<string> valueSetter, params string[] possibleValues)
    {
        STEnumCustomProp<string> Prop = new STEnumCustomProp<string>();
        Prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_ENUM;
        Prop.Caption = caption;
        foreach (string v in possibleValues)
            Prop.AddItem(v, v);
        Prop.Value = value;
        Prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(Prop);
        return Prop;
    }

    /// <summary>
    /// The caller's enumValuesFormer fills the item list on the new node before the current value
    /// and the setter are attached.
    /// </summary>
    public SCPostprocessor.IInputBoxProperty AddStringProp(string caption, String value, SCPostprocessor.InputBoxValueSetter<string> valueSetter, SCPostprocessor.InputBoxEnumValuesFormer<string> enumValuesFormer)
    {
        STEnumCustomProp<string> Prop = new STEnumCustomProp<string>();
        Prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_ENUM;
        Prop.Caption = caption;
        enumValuesFormer(Prop);
        Prop.Value = value;
        Prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(Prop);
        return Prop;
    }


    /// <summary>
    /// Pairs an item list with a free-text string node: required holds the typed text, and its
    /// setter forwards each new text to prop.Value. The lambda reads prop only when it runs, after
    /// prop has been assigned. Since required.Value is set before its ValueSetter, the starting
    /// value is not forwarded early. Assigning "abc" to required.Value later sets prop.Value to
    /// "abc".
    /// </summary>
    public SCPostprocessor.IInputBoxProperty AddStringEditableProp(string caption, String value, SCPostprocessor.InputBoxValueSetter<string> valueSetter, params string[] possibleValues)
    {
        STEditableEnumCustomProp<string> prop = null;
        STStringCustomProp required = new STStringCustomProp();
        required.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_STR;
        required.Value = value;
        required.ValueSetter = newValue => prop.Value = newValue;
        prop = new STEditableEnumCustomProp<string>(required);
        prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_ENUM;
        prop.Caption = caption;
        foreach (string v in possibleValues)
            prop.AddItem(v, v);
        prop.Value = value;
        prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(prop);
        return prop;
    }

    /// <summary>
    /// Same wiring as the list overload, with enumValuesFormer filling the items in place of
    /// possibleValues.
    /// </summary>
    public SCPostprocessor.IInputBoxProperty AddStringEditableProp(string caption, String value, SCPostprocessor.InputBoxValueSetter<string> valueSetter, SCPostprocessor.InputBoxEnumValuesFormer<string> enumValuesFormer)
    {
        STEditableEnumCustomProp<string> prop = null;
        STStringCustomProp required = new STStringCustomProp();
        required.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_STR;
        required.Value = value;
        required.ValueSetter = newValue => prop.Value = newValue;
        prop = new STEditableEnumCustomProp<string>(required);
        prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_ENUM;
        prop.Caption = caption;
        enumValuesFormer(prop);
        prop.Value = value;
        prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(prop);
        return prop;
    }

    public SCPostprocessor.IInputBoxProperty AddDoubleProp(string caption, double value, SCPostprocessor.InputBoxValueSetter<double> valueSetter)
    {
        STDoubleCustomProp Prop = new STDoubleCustomProp();
        Prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_DOUBLE;
        Prop.Caption = caption;
        Prop.Value = value;
        Prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(Prop);
        return Prop;
    }

    /// <summary>
    /// Item captions come from double.ToString under the current culture, so 0.5 shows as "0,5" in
    /// a culture with a decimal comma; the item value keeps the exact double.
    /// </summary>
    public SCPostprocessor.IInputBoxProperty AddDoubleProp(string caption, double value, SCPostprocessor.InputBoxValueSetter<double> valueSetter, params double[] possibleValues)
    {
        STEnumCustomProp<double> Prop = new STEnumCustomProp<double>();
        Prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_ENUM;
        Prop.Caption = caption;
        foreach (double v in possibleValues)
            Prop.AddItem(v.ToString(), v);
        Prop.Value = value;
        Prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(Prop);
        return Prop;
    }

    public SCPostprocessor.IInputBoxProperty AddDoubleProp(string caption, double value, SCPostprocessor.InputBoxValueSetter<double> valueSetter, SCPostprocessor.InputBoxEnumValuesFormer<double> enumValuesFormer)
    {
        STEnumCustomProp<double> Prop = new STEnumCustomProp<double>();
        Prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_ENUM;
        Prop.Caption = caption;
        enumValuesFormer(Prop);
        Prop.Value = value;
        Prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(Prop);
        return Prop;
    }


    /// <summary>
    /// Same forwarding as the string editable variant: the double node's setter pushes each new
    /// number into prop.Value, and the lambda reads prop only when called.
    /// </summary>
    public SCPostprocessor.IInputBoxProperty AddDoubleEditableProp(string caption, double value, SCPostprocessor.InputBoxValueSetter<double> valueSetter, params double[] possibleValues)
    {
        STEditableEnumCustomProp<double> prop = null;
        STDoubleCustomProp required = new STDoubleCustomProp();
        required.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_DOUBLE;
        required.Value = value;
        required.ValueSetter = newValue => prop.Value = newValue;
        prop = new STEditableEnumCustomProp<double>(required);
        prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_ENUM;
        prop.Caption = caption;
        foreach (double v in possibleValues)
            prop.AddItem(v.ToString(), v);
        prop.Value = value;
        prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(prop);
        return prop;
    }

    /// <summary>
    /// Editable double list whose items come from enumValuesFormer rather than an array.
    /// </summary>
    public SCPostprocessor.IInputBoxProperty AddDoubleEditableProp(string caption, double value, SCPostprocessor.InputBoxValueSetter<double> valueSetter, SCPostprocessor.InputBoxEnumValuesFormer<double> enumValuesFormer)
    {
        STEditableEnumCustomProp<double> prop = null;
        STDoubleCustomProp required = new STDoubleCustomProp();
        required.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_DOUBLE;
        required.Value = value;
        required.ValueSetter = newValue => prop.Value = newValue;
        prop = new STEditableEnumCustomProp<double>(required);
        prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_ENUM;
        prop.Caption = caption;
        enumValuesFormer(prop);
        prop.Value = value;
        prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(prop);
        return prop;
    }


    public SCPostprocessor.IInputBoxProperty AddIntegerProp(string caption, int value, SCPostprocessor.InputBoxValueSetter<int> valueSetter)
    {
        STIntegerCustomProp Prop = new STIntegerCustomProp();
        Prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_INT;
        Prop.Caption = caption;
        Prop.Value = value;
        Prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(Prop);
        return Prop;
    }

    /// <summary>
    /// Captions are each number's ToString text; for example, 10 becomes "10".
    /// </summary>
    public SCPostprocessor.IInputBoxProperty AddIntegerProp(string caption, int value, SCPostprocessor.InputBoxValueSetter<int> valueSetter, params int[] possibleValues)
    {
        STEnumCustomProp<int> Prop = new STEnumCustomProp<int>();
        Prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_ENUM;
        Prop.Caption = caption;
        foreach (int v in possibleValues)
            Prop.AddItem(v.ToString(), v);
        Prop.Value = value;
        Prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(Prop);
        return Prop;
    }

    public SCPostprocessor.IInputBoxProperty AddIntegerProp(string caption, int value, SCPostprocessor.InputBoxValueSetter<int> valueSetter, SCPostprocessor.InputBoxEnumValuesFormer<int> enumValuesFormer)
    {
        STEnumCustomProp<int> Prop = new STEnumCustomProp<int>();
        Prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_ENUM;
        Prop.Caption = caption;
        enumValuesFormer(Prop);
        Prop.Value = value;
        Prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(Prop);
        return Prop;
    }


    /// <summary>
    /// Same forwarding as the other editable variants, with the int node holding the typed number.
    /// </summary>
    public SCPostprocessor.IInputBoxProperty AddIntegerEditableProp(string caption, int value, SCPostprocessor.InputBoxValueSetter<int> valueSetter, params int[] possibleValues)
    {
        STEditableEnumCustomProp<int> prop = null;
        STIntegerCustomProp required = new STIntegerCustomProp();
        required.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_INT;
        required.Value = value;
        required.ValueSetter = newValue => prop.Value = newValue;
        prop = new STEditableEnumCustomProp<int>(required);
        prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_ENUM;
        prop.Caption = caption;
        foreach (int v in possibleValues)
            prop.AddItem(v.ToString(), v);
        prop.Value = value;
        prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(prop);
        return prop;
    }

    /// <summary>
    /// Editable int list whose items come from enumValuesFormer.
    /// </summary>
    public SCPostprocessor.IInputBoxProperty AddIntegerEditableProp(string caption, int value, SCPostprocessor.InputBoxValueSetter<int> valueSetter, SCPostprocessor.InputBoxEnumValuesFormer<int> enumValuesFormer)
    {
        STEditableEnumCustomProp<int> prop = null;
        STIntegerCustomProp required = new STIntegerCustomProp();
        required.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_INT;
        required.Value = value;
        required.ValueSetter = newValue => prop.Value = newValue;
        prop = new STEditableEnumCustomProp<int>(required);
        prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_ENUM;
        prop.Caption = caption;
        enumValuesFormer(prop);
        prop.Value = value;
        prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(prop);
        return prop;
    }


    public SCPostprocessor.IInputBoxProperty AddBooleanProp(string caption, bool value, SCPostprocessor.InputBoxValueSetter<bool> valueSetter)
    {
        STBooleanCustomProp Prop = new STBooleanCustomProp();
        Prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_BOOL;
        Prop.Caption = caption;
        Prop.Value = value;
        Prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(Prop);
        return Prop;
    }

    /// <summary>
    /// Only the first two entries are used, since a bool has two values. Fewer entries add fewer
    /// items, and an empty array adds none. For example, {true, false, true} adds the items True
    /// and False and ignores the third entry.
    /// </summary>
    public SCPostprocessor.IInputBoxProperty AddBooleanProp(string caption, bool value, SCPostprocessor.InputBoxValueSetter<bool> valueSetter, params bool[] possibleValues)
    {
        STEnumCustomProp<bool> Prop = new STEnumCustomProp<bool>();
        Prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_ENUM;
        Prop.Caption = caption;
        int MaxVal = 2; // Maximal possible enum value of bool type
        if (possibleValues.Length < 2)
            MaxVal = possibleValues.Length;
        for (int I = 0; I < MaxVal; I++)
            Prop.AddItem(possibleValues[I].ToString(), possibleValues[I]);
        Prop.Value = value;
        Prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(Prop);
        return Prop;
    }

    public SCPostprocessor.IInputBoxProperty AddBooleanProp(string caption, bool value, SCPostprocessor.InputBoxValueSetter<bool> valueSetter, SCPostprocessor.InputBoxEnumValuesFormer<bool> enumValuesFormer)
    {
        STEnumCustomProp<bool> Prop = new STEnumCustomProp<bool>();
        Prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_ENUM;
        Prop.Caption = caption;
        enumValuesFormer(Prop);
        Prop.Value = value;
        Prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(Prop);
        return Prop;
    }

    /// <summary>
    /// STFileNameCustomProp derives from STStringCustomProp, so setting Value before ValueSetter
    /// keeps the start value from calling back; the filter stays empty.
    /// </summary>
    public SCPostprocessor.IInputBoxProperty AddFilePathProp(string caption, string value, SCPostprocessor.InputBoxValueSetter<string> valueSetter)
    {
        STFileNameCustomProp Prop = new STFileNameCustomProp();
        Prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_STR;
        Prop.Caption = caption;
        Prop.Value = value;
        Prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(Prop);
        return Prop;
    }

    /// <summary>
    /// The filter is stored as given; GetFilesFilter reshapes it when it is read.
    /// </summary>
    public SCPostprocessor.IInputBoxProperty AddFilePathProp(string caption, string value, SCPostprocessor.InputBoxValueSetter<string> valueSetter, string filesFilter)
    {
        STFileNameCustomProp Prop = new STFileNameCustomProp();
        Prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_STR;
        Prop.Caption = caption;
        Prop.FilesFilter = filesFilter;
        Prop.Value = value;
        Prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(Prop);
        return Prop;
    }

    /// <summary>
    /// Folder node of string type, built in the same order as the file variant.
    /// </summary>
    public SCPostprocessor.IInputBoxProperty AddFolderPathProp(string caption, string value, SCPostprocessor.InputBoxValueSetter<string> valueSetter)
    {
        STFolderNameCustomProp Prop = new STFolderNameCustomProp();
        Prop.PropType = STCustomPropTypes.TCustomPropType.S_CUSTOM_PROP_TYPE_STR;
        Prop.Caption = caption;
        Prop.Value = value;
        Prop.ValueSetter = valueSetter;
        fCurGroup.AddChild(Prop);
        return Prop;
    }
}

/// <summary>
/// Tree node stored as a first child plus a next sibling, with a parent link. Every property kind
/// derives from it, so the Add methods return the node itself as the caller's IInputBoxProperty
/// handle.
/// </summary>
internal class STCustomProp : PritaRex.STCustomPropTypes.IST_CustomProp, PritaRex.STCustomPropTypes.IST_CustomPropCaption,
    SCPostprocessor.IInputBoxProperty
{
    private PritaRex.STCustomPropTypes.TCustomPropType fPropType;
    private string fCaption;

    public STCustomProp() { }

    /// <summary>
    /// Appends at the end of the child chain by walking the siblings, so children keep insertion
    /// order and the cost grows with their number. A null child is ignored. The child's Sibling is
    /// cleared so that it ends the chain.
    /// </summary>
    public void AddChild(STCustomProp childProp)
    {
        if (childProp == null)
            return;

        childProp.Parent = this; childProp.Sibling = null;
        if (Child == null)
        {
            Child = childProp;
        }
        else
        {
            STCustomProp last = Child;
            while (last.Sibling != null) last = last.Sibling;
            last.Sibling = childProp;
        }
    }

    public STCustomProp Child { get; set; }
    public STCustomProp Sibling { get; set; }
    public STCustomProp Parent { get; set; }

    public PritaRex.STCustomPropTypes.TCustomPropType PropType { get => fPropType; set => fPropType = value; }
    public string Caption { get => fCaption; set => fCaption = value; }
}

/// <summary>
/// String node whose Value setter stores the text and then calls ValueSetter if one is set;
/// StrValue is an alias of Value for the interface.
/// </summary>
internal class STStringCustomProp : STCustomProp, PritaRex.STCustomPropTypes.IST_CustomStringProp
{
    private string fValue;

    public SCPostprocessor.InputBoxValueSetter<string> ValueSetter { get; set; }

    public string Value
    {
        get => fValue;
        set
        {
            fValue = value;
            // Runs on every assignment, including one that repeats the current value.
            ValueSetter?.Invoke(value);
        }
    }

    public string StrValue { get => Value; set => Value = value; }
}

internal class STFileNameCustomProp : STStringCustomProp, PritaRex.STCustomPropTypes.IST_CustomPropFilePath
{
    public STFileNameCustomProp()
    {
        FilesFilter = "";
    }

    /// <summary>
    /// A non-empty filter with no bar after its first character is doubled around a bar and saved
    /// back. For example, "*.nc" becomes "*.nc|*.nc", which a later call leaves as it is. "NC
    /// files|*.nc" is returned unchanged.
    /// </summary>
    public string GetFilesFilter()
    {
        if (!string.IsNullOrEmpty(FilesFilter) && FilesFilter.IndexOf("|") <= 0)
            FilesFilter = FilesFilter + "|" + FilesFilter;
        return FilesFilter;
    }

    /// <summary>
    /// Always true for this node type.
    /// </summary>
    public bool PropIsFilePath => true;
    public string FilesFilter { get; set; }
}
