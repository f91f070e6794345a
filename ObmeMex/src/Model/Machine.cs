using System;
using System.Collections.Generic;
using System.ComponentModel;
using ObmeMex.Controller;
using ObmeMexLocalization.Properties;
namespace ObmeMex.Model
{
	/// <summary>
	/// Класс исходного станка
	/// </summary>
	public class Machine : IDataErrorInfo, INotifyPropertyChanged
	{
		/// <summary>
		/// Тип станка
		/// </summary>
		public enum MachineType
		{
			/// <summary>
			/// Фрезерный станок
			/// </summary>
			Milling,

			/// <summary>
			/// Многофункциональный станок
			/// </summary>
			TurnMilling,

			/// <summary>
			/// Токарный станок
			/// </summary>
			Lathe,

			/// <summary>
			/// Робот
			/// </summary>
			Robot,

			/// <summary>
			/// Иной станок
			/// </summary>
			Other
		}

		/// <summary>
		/// Признак установленного/неустановленного оборудования
		/// </summary>
		public enum UnitInstalled
		{
			/// <summary>
			/// Установлен
			/// </summary>
			Installed,

			/// <summary>
			/// Нет
			/// </summary>
			Empty
		}

		/// <summary>
		/// Наименование станка
		/// </summary>
		public string MachineName { get; set; }

		/// <summary>
		/// Наименование CNC-системы
		/// </summary>
		public string CncName { get; set; }

		/// <summary>
		/// Тип станка
		/// </summary>
		public MachineType MType { get; set; }

		/// <summary>
		/// Значения типа станка, согласно текущей локализации
		/// </summary>
		public object MTypePresenter { get; set; }

		/// <summary>
		/// Комментарий
		/// </summary>
		public string Comment { get; set; }

		/// <summary>
		/// Список параметров станка
		/// </summary>
		public List<MachineParameter> MachineParameterList { get; set; }

		/// <summary>
		/// Position of this machine in its grid; it is not read anywhere in this file.
		/// </summary>
		public int RowIndex { get; set; }

		public Machine()
		{

		}

		/// <summary>
		/// A key/value line of a machine description, printed as "Key: Value" in the postprocessor
		/// request text.
		/// </summary>
		public class MachineParameter
		{
			public string Key { get; internal set; }

			public object Value { get; internal set; }

			public MachineParameter(string key, object value)
			{
				this.Key = key;
				this.Value = value;
			}

			/// <summary>
			/// Copies Key and Value by reference, so a Value that is a mutable object stays shared
			/// between the copy and the source.
			/// </summary>
			public MachineParameter(MachineParameter source)
			{
				this.Key = source.Key;
				this.Value = source.Value;
			}

			public override string ToString()
			{
				// Throws NullReferenceException when Value is null, which also breaks building the
				// task text.
				return Key + ": " + Value.ToString();
			}

		}

		/// <summary>
		/// Создавать копию обьекта машина, для изменения и добавления в коллекцию
		/// </summary>
		/// <returns></returns>
		public Object Clone()
		{
			// MemberwiseClone copies the parameter list reference, so the next line replaces it.
			// Without that, editing the copy would also change the original's parameters.
			Machine newMachine = (Machine)this.MemberwiseClone();
			// Throws if MachineParameterList is null.
			newMachine.MachineParameterList = this.MachineParameterList.ConvertAll(x => new MachineParameter(x));
			return newMachine;
		}

		protected void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, e);
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Перед закрытием окна, если пользователь не сохранил данные
		/// очистить все поля и снять ошибки валидации полей
		/// </summary>
		public void ClearFields()
		{
			this.MachineName = "";
			this.CncName = "";
			this.Comment = "";
			this.MTypePresenter = null;
			// Clears the list in place, so any clone made by MemberwiseClone alone would lose its
			// parameters too; Clone avoids this by rebuilding the list.
			this.MachineParameterList.Clear();
			// Validation is switched off last so that the emptied fields are not shown as errors
			// when the window closes.
			DisableErrorValidation();
		}

		/// <summary>
		/// Raising change events for every bound property makes WPF re-query the IDataErrorInfo
		/// indexer, which refreshes the error display after the validation flags change.
		/// </summary>
		public void RaiseRefreshed()
		{
			OnPropertyChanged(new PropertyChangedEventArgs("MachineName"));
			OnPropertyChanged(new PropertyChangedEventArgs("CncName"));
			OnPropertyChanged(new PropertyChangedEventArgs("MType"));
			OnPropertyChanged(new PropertyChangedEventArgs("MTypePresenter"));
			OnPropertyChanged(new PropertyChangedEventArgs("Comment"));
			OnPropertyChanged(new PropertyChangedEventArgs("MachineParameterList"));
		}

		/// <summary>
		/// Проверка имени машины
		/// </summary>
		/// <returns>
		///Проверка пройдена - true
		///Проверка не пройдена - false
		/// </returns>
		public bool IsValidMachineName()
		{
			// Null and "" both fail; a name of only spaces passes.
			if (this.MachineName == null || this.MachineName.Length == 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Проверка имени CNC
		/// </summary>
		/// <returns>
		///Проверка пройдена - true
		///Проверка не пройдена - false
		/// </returns>
		public bool IsValidCncName()
		{
			if (this.CncName == null || this.CncName.Length == 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Never assigned, so it is always null; only the per-column indexer reports errors.
		/// </summary>
		public string Error { get; }

		/// <summary>
		/// Включена ли валидация поля 'Имя машины'
		/// </summary>
		public bool MachineNameValidationEnabled { get; set; }

		/// <summary>
		/// Включена ли валидация поля 'Имя CNC'
		/// </summary>
		public bool CncNameValidationEnabled { get; set; }

		/// <summary>
		/// Включена ли валидация поля 'Тип машины'
		/// </summary>
		public bool MTypeValidationEnabled { get; set; }

		/// <summary>
		/// WPF calls this for each bound property. An empty string means no error; column names not
		/// listed here always return empty.
		/// </summary>
		public string this[string columnName]
		{
			get
			{
				string result = string.Empty;

				switch (columnName)
				{
					case "MachineName":
						if (this.MachineNameValidationEnabled && !IsValidMachineName())
							result = ObmeMexLocalization.Properties.Strings.MsgIncorrectMachineName;
						break;
					case "CncName":
						if (this.CncNameValidationEnabled && !IsValidCncName())
							result = ObmeMexLocalization.Properties.Strings.MsgIncorrectCNCName;
						break;
					case "MTypePresenter":
						// The check is made on MTypePresenter, not MType, because MType always
						// holds some enum value.
						if (this.MTypeValidationEnabled && this.MTypePresenter == null)
							result = ObmeMexLocalization.Properties.Strings.MsgValueIsNotSelected;
						break;
				}
				return result;
			}
		}

		/// <summary>
		/// Включить валидацию всех полей
		/// </summary>
		public void EnableErrorValidation()
		{
			this.MachineNameValidationEnabled = true;
			this.CncNameValidationEnabled = true;
			this.MTypeValidationEnabled = true;

			RaiseRefreshed();
		}

		/// <summary>
		/// Выключить валидацию всех полей
		/// </summary>
		public void DisableErrorValidation()
		{
			this.MachineNameValidationEnabled = false;
			this.CncNameValidationEnabled = false;
			this.MTypeValidationEnabled = false;

			RaiseRefreshed();
		}
	}
}
