using System;

namespace PritaRex.SCPostprocessor
{
    /// <summary> Called with the new value each time the user changes an input box property </summary>
    public delegate void InputBoxValueSetter<T>(T newValue);

    /// <summary> Fills the list of choices of an input box property </summary>
    public delegate void InputBoxEnumValuesFormer<T>(IInputBoxEnumValuesList<T> list);

    /// <summary> List of choices offered for an input box property </summary>
    public interface IInputBoxEnumValuesList<T>
    {
        void AddValue(T value, string caption);
    }

    /// <summary> One property (or group) shown in an input box </summary>
    public interface IInputBoxProperty
    {
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Input dialog built from properties; each Add call goes to the current group, and Show
    /// displays the dialog, calling the setters for the values the user changes.
    /// </summary>
    // ----------------------------------------------------------------
    public interface IInputBox
    {
        void Show();
        string WindowCaption { get; set; }

        IInputBoxProperty StartGroup(string caption);
        void CloseGroup();

        IInputBoxProperty AddStringProp(string caption, string value, InputBoxValueSetter<string> valueSetter);
        IInputBoxProperty AddStringProp(string caption, string value, InputBoxValueSetter<string> valueSetter, params string[] possibleValues);
        IInputBoxProperty AddStringProp(string caption, string value, InputBoxValueSetter<string> valueSetter, InputBoxEnumValuesFormer<string> enumValuesFormer);
        IInputBoxProperty AddStringEditableProp(string caption, string value, InputBoxValueSetter<string> valueSetter, params string[] possibleValues);
        IInputBoxProperty AddStringEditableProp(string caption, string value, InputBoxValueSetter<string> valueSetter, InputBoxEnumValuesFormer<string> enumValuesFormer);

        IInputBoxProperty AddDoubleProp(string caption, double value, InputBoxValueSetter<double> valueSetter);
        IInputBoxProperty AddDoubleProp(string caption, double value, InputBoxValueSetter<double> valueSetter, params double[] possibleValues);
        IInputBoxProperty AddDoubleProp(string caption, double value, InputBoxValueSetter<double> valueSetter, InputBoxEnumValuesFormer<double> enumValuesFormer);
        IInputBoxProperty AddDoubleEditableProp(string caption, double value, InputBoxValueSetter<double> valueSetter, params double[] possibleValues);
        IInputBoxProperty AddDoubleEditableProp(string caption, double value, InputBoxValueSetter<double> valueSetter, InputBoxEnumValuesFormer<double> enumValuesFormer);

        IInputBoxProperty AddIntegerProp(string caption, int value, InputBoxValueSetter<int> valueSetter);
        IInputBoxProperty AddIntegerProp(string caption, int value, InputBoxValueSetter<int> valueSetter, params int[] possibleValues);
        IInputBoxProperty AddIntegerProp(string caption, int value, InputBoxValueSetter<int> valueSetter, InputBoxEnumValuesFormer<int> enumValuesFormer);
        IInputBoxProperty AddIntegerEditableProp(string caption, int value, InputBoxValueSetter<int> valueSetter, params int[] possibleValues);
        IInputBoxProperty AddIntegerEditableProp(string caption, int value, InputBoxValueSetter<int> valueSetter, InputBoxEnumValuesFormer<int> enumValuesFormer);

        IInputBoxProperty AddBooleanProp(string caption, bool value, InputBoxValueSetter<bool> valueSetter);
        IInputBoxProperty AddBooleanProp(string caption, bool value, InputBoxValueSetter<bool> valueSetter, params bool[] possibleValues);
        IInputBoxProperty AddBooleanProp(string caption, bool value, InputBoxValueSetter<bool> valueSetter, InputBoxEnumValuesFormer<bool> enumValuesFormer);

        IInputBoxProperty AddFilePathProp(string caption, string value, InputBoxValueSetter<string> valueSetter);
        IInputBoxProperty AddFilePathProp(string caption, string value, InputBoxValueSetter<string> valueSetter, string filesFilter);
        IInputBoxProperty AddFolderPathProp(string caption, string value, InputBoxValueSetter<string> valueSetter);
    }

    /// <summary> Creates input boxes; the host application sets one in CommonFuncs.InputBoxFactory </summary>
    public interface IInputBoxFactory
    {
        IInputBox CreateInputBox();
    }
}
