/*
 * Concrete custom properties: a folder-path string, a double, an integer, a boolean, a plain
 * enumeration and an editable enumeration, plus an iterator over property trees. The double,
 * integer, boolean and enum properties push each assigned value into an optional ValueSetter
 * callback, so a bound input box sees every change. The enum keeps an ordered list of
 * caption/value pairs and a selected index; assigning a value selects its entry or appends a new
 * one. The iterator moves over STCustomProp nodes through their Child, Sibling and Parent links
 * and stays put when a link is null.
 */
using PritaRex.STCustomPropTypes;
using System;
using System.Collections.Generic;

namespace PritaRex.InpCore
{
	class STFolderNameCustomProp : STStringCustomProp, IST_CustomPropFolderPath
	{
		/// <summary>
		/// Constant true; this is the only thing that sets this class apart from its string base.
		/// </summary>
		public bool PropIsFolderPath => true;
	}

	class STDoubleCustomProp : STCustomProp, IST_CustomDoubleProp
	{
		private double fValue;

		public SCPostprocessor.InputBoxValueSetter<double> ValueSetter { get; set; }
		public double Value
		{
			get => fValue;
			set
			{
				// The field is stored before the callback runs, so a callback that reads Value
				// sees the new number. The callback fires even when the value is unchanged.
				fValue = value;
				ValueSetter?.Invoke(value);
			}
		}

		/// <summary>
		/// Alias routed through Value, so writes made through the interface also reach ValueSetter;
		/// IntValue and BolValue below work the same way.
		/// </summary>
		public double FltValue { get => Value; set => Value = value; }
	}

	class STIntegerCustomProp : STCustomProp, IST_CustomIntegerProp
	{
		private Int32 fValue;

		public SCPostprocessor.InputBoxValueSetter<Int32> ValueSetter { get; set; }
		public Int32 Value
		{
			get => fValue;
			set
			{
				fValue = value;
				ValueSetter?.Invoke(value);
			}
		}

		public Int32 IntValue { get => Value; set => Value = value; }
	}

	class STBooleanCustomProp : STCustomProp, IST_CustomBooleanProp
	{
		private bool fValue;

		public SCPostprocessor.InputBoxValueSetter<bool> ValueSetter { get; set; }
		public bool Value
		{
			get => fValue;
			set
			{
				fValue = value;
				ValueSetter?.Invoke(value);
			}
		}

		public bool BolValue { get => Value; set => Value = value; }
	}

	class STEnumCustomProp<T> : STCustomProp, IST_CustomEnumerated, IST_CustomEnumeratedProp, SCPostprocessor.IInputBoxEnumValuesList<T>
	{
		protected List<(string, T)> fItems = new List<(string, T)>();
		/// <summary>
		/// -1 means nothing is selected, and Value then returns default(T).
		/// </summary>
		private int fSelectedItem = -1;

		public SCPostprocessor.InputBoxValueSetter<T> ValueSetter { get; set; }
		public T Value
		{
			get
			{
				// This check covers both -1 and an index past the end: SelectedItem 5 with 3 items
				// yields default(T) rather than an indexer exception.
				if ((fSelectedItem >= 0) && (fSelectedItem < fItems.Count))
					return fItems[SelectedItem].Item2;
				return default(T);
			}
			set
			{
				int index = IndexOfValue(value);
				if (index < 0)
				{
					// An unknown value is appended with its ToString() as caption. For example,
					// assigning 7 to an empty list adds ("7", 7) at index 0 and selects it.
					AddItem(value.ToString(), value);
					index = fItems.Count - 1;
				}
				// The SelectedItem setter calls the callback, once per assignment.
				SelectedItem = index;
			}
		}

		public int IndexOfValue(T value)
		{
			for (int i = 0; i < fItems.Count; i++)
			{
				var x = fItems[i].Item2;
				// Linear search returning the first match, so a duplicate value added later is
				// never selected by value.
				if (x.Equals(value))
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Same as AddItem with the arguments in the other order.
		/// </summary>
		public void AddValue(T value, string caption)
		{
			AddItem(caption, value);
		}

		public void AddItem(string caption, T value)
		{
			fItems.Add((caption, value));
		}

		//Реализация интерфейса IST_CustomEnumeratedProp
		public IST_CustomEnumerated Enum => this;
		//Реализация интерфейса IST_CustomEnumerated
		public string GetItemCaption(int i)
		{
			return fItems[i].Item1;
		}
		public string GetItemIcon(int i)
		{
			return "";
		}
		public int SelectedItem
		{
			get => fSelectedItem;
			set
			{
				// The index is not range-checked here; the callback gets Value, which is
				// default(T) when the index is out of range.
				fSelectedItem = value;
				ValueSetter?.Invoke(Value);
			}
		}
		/// <summary>
		/// With no selection (-1) the list indexer in GetItemCaption throws.
		/// </summary>
		public string SelectedItemCaption => GetItemCaption(SelectedItem);
		public string SelectedItemIcon => "";
		public int ItemCount => fItems.Count;
	}

	class STEditableEnumCustomProp<T> : STEnumCustomProp<T>, IST_CustomOpenEnumeratedProp
	{
		/// <summary>
		/// The scalar property that SetItemValueAsString writes typed text into.
		/// </summary>
		private STCustomProp fValueProp;

		public STEditableEnumCustomProp(STCustomProp valueProp)
		{
			fValueProp = valueProp;
		}

		public IST_CustomProp ValueProp => fValueProp;

		//Реализация интерфейса IST_CustomEnumeratedWithStringValue
		public string GetItemValueAsString(int i)
		{
			return fItems[i].Item2.ToString();
		}

		public void SetItemValueAsString(string Value)
		{
			// Dispatches on runtime type. Strings pass through unchanged, so a folder-path
			// property lands here too. Text that fails to parse leaves the old value, and other
			// property types are ignored.
			if (fValueProp is STStringCustomProp strProp)
			{
				strProp.Value = Value;
			}
			else if (fValueProp is STDoubleCustomProp dblProp)
			{
				double x;
				if (STDefLib.STDef.STTryStrToFloat(Value, out x))
					dblProp.Value = x;
			}
			else if (fValueProp is STIntegerCustomProp intProp)
			{
				Int32 x;
				// Out-of-range text such as "99999999999" fails TryParse and is dropped.
				if (Int32.TryParse(Value, out x))
					intProp.Value = x;
			}
			else if (fValueProp is STBooleanCustomProp boolProp)
			{
				bool x;
				if (Boolean.TryParse(Value, out x))
					boolProp.Value = x;
			}
		}
	}

	class STCustomPropIterator : IST_CustomPropIterator
	{
		/// <summary>
		/// Assign sets this to null when the other iterator's current property is not an
		/// STCustomProp.
		/// </summary>
		private STCustomProp fCurProp;

		public STCustomPropIterator(STCustomProp curProp)
		{
			fCurProp = curProp;
		}

		public void Assign(IST_CustomPropIterator it)
		{
			if (it.CurProp is STCustomProp prop)
				fCurProp = prop;
			else
				fCurProp = null;
		}

		public IST_CustomPropIterator GetCopy()
		{
			// The copy starts at the same node, but its moves are independent of this iterator.
			return new STCustomPropIterator(fCurProp);
		}

		public bool IsEq(IST_CustomPropIterator it)
		{
			// Compares by reference. Two iterators both at null are not equal, because the type
			// test fails on null.
			return (it.CurProp is STCustomProp prop) && (fCurProp == prop);
		}

		public bool MoveToChild()
		{
			// On false the position is unchanged, so a loop on MoveToSibling ends on the last
			// sibling.
			var res = fCurProp.Child != null;
			if (res)
				fCurProp = fCurProp.Child;
			return res;
		}

		public bool MoveToSibling()
		{
			var res = fCurProp.Sibling != null;
			if (res)
				fCurProp = fCurProp.Sibling;
			return res;
		}

		public bool MoveToParent()
		{
			var res = fCurProp.Parent != null;
			if (res)
				fCurProp = fCurProp.Parent;
			return res;
		}

		public IST_CustomProp CurProp => fCurProp;
	}
}
