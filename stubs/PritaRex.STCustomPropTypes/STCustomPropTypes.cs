// Stand-in for the host CAM program's COM interop types of its property inspector (namespace
// PritaRex.STCustomPropTypes). InpCore implements these interfaces over its own property tree and
// hands the tree to the native inspector window; only the members InpCore uses are here.
namespace PritaRex.STCustomPropTypes
{
    public enum TCustomPropType
    {
        S_CUSTOM_PROP_TYPE_GROUP,
        S_CUSTOM_PROP_TYPE_STR,
        S_CUSTOM_PROP_TYPE_ENUM,
        S_CUSTOM_PROP_TYPE_DOUBLE,
        S_CUSTOM_PROP_TYPE_INT,
        S_CUSTOM_PROP_TYPE_BOOL
    }

    public interface IST_CustomProp
    {
        TCustomPropType PropType { get; }
    }

    public interface IST_CustomPropCaption
    {
        string Caption { get; }
    }

    public interface IST_CustomStringProp
    {
        string StrValue { get; set; }
    }

    public interface IST_CustomDoubleProp
    {
        double FltValue { get; set; }
    }

    public interface IST_CustomIntegerProp
    {
        int IntValue { get; set; }
    }

    public interface IST_CustomBooleanProp
    {
        bool BolValue { get; set; }
    }

    public interface IST_CustomPropFilePath
    {
        string GetFilesFilter();
        bool PropIsFilePath { get; }
    }

    public interface IST_CustomPropFolderPath
    {
        bool PropIsFolderPath { get; }
    }

    /// <summary> Pick list shown by the inspector </summary>
    public interface IST_CustomEnumerated
    {
        string GetItemCaption(int i);
        string GetItemIcon(int i);
        int SelectedItem { get; set; }
        string SelectedItemCaption { get; }
        string SelectedItemIcon { get; }
        int ItemCount { get; }
    }

    public interface IST_CustomEnumeratedProp
    {
        IST_CustomEnumerated Enum { get; }
    }

    /// <summary> Pick list whose value can also be typed in </summary>
    public interface IST_CustomOpenEnumeratedProp
    {
        IST_CustomProp ValueProp { get; }
        string GetItemValueAsString(int i);
        void SetItemValueAsString(string Value);
    }

    /// <summary> Cursor over a property tree (child, sibling and parent links) </summary>
    public interface IST_CustomPropIterator
    {
        void Assign(IST_CustomPropIterator it);
        IST_CustomPropIterator GetCopy();
        bool IsEq(IST_CustomPropIterator it);
        bool MoveToChild();
        bool MoveToSibling();
        bool MoveToParent();
        IST_CustomProp CurProp { get; }
    }
}
