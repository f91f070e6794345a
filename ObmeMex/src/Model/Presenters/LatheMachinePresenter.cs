/*
 * Holds the four lathe options chosen on a form and reports validation errors for them through
 * IDataErrorInfo. One flag, ValidationEnabled, gates all four checks, so errors stay hidden until
 * EnableErrorValidation turns it on. Because the setters don't notify, RaiseRefreshed is what
 * makes bound controls re-read both the values and the indexer's error text.
 */
using System.ComponentModel;
using ObmeMex.Model.Presenters.EnumPresenters;
using ObmeMexLocalization.Properties;

namespace ObmeMex.Model.Presenters
{
	public class LatheMachinePresenter : IDataErrorInfo, INotifyPropertyChanged
	{
		public UnitInstalledPresenter DriveUnitsPresenter { get; set; }
		public UnitInstalledPresenter AxisYPresenter { get; set; }
		public UnitInstalledPresenter CounterSpindlePresenter { get; set; }
		public RevolversInstalledPresenter RevolversInstalledPresenter { get; set; }

		protected void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, e);
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;

		public void RaiseRefreshed()
		{
			OnPropertyChanged(new PropertyChangedEventArgs("DriveUnitsPresenter"));
			OnPropertyChanged(new PropertyChangedEventArgs("AxisYPresenter"));
			OnPropertyChanged(new PropertyChangedEventArgs("CounterSpindlePresenter"));
			OnPropertyChanged(new PropertyChangedEventArgs("RevolversInstalledPresenter"));
		}

		/// <summary>
		/// Включена ли валидация
		/// </summary>
		public bool ValidationEnabled { get; set; }

		public string Error { get; }

		/// <summary>
		/// Each listed property yields the "not selected" message when validation is on and its
		/// value is null; any other column name, or a selected value, yields an empty string, which
		/// IDataErrorInfo treats as no error.
		/// </summary>
		public string this[string columnName]
		{
			get
			{
				string result = string.Empty;

				switch (columnName)
				{
					case "DriveUnitsPresenter":
						if (this.ValidationEnabled && this.DriveUnitsPresenter == null)
							result = ObmeMexLocalization.Properties.Strings.MsgValueIsNotSelected;
						break;
					case "AxisYPresenter":
						if (this.ValidationEnabled && this.AxisYPresenter == null)
							result = ObmeMexLocalization.Properties.Strings.MsgValueIsNotSelected;
						break;
					case "CounterSpindlePresenter":
						if (this.ValidationEnabled && this.CounterSpindlePresenter == null)
							result = ObmeMexLocalization.Properties.Strings.MsgValueIsNotSelected;
						break;
					case "RevolversInstalledPresenter":
						if (this.ValidationEnabled && this.RevolversInstalledPresenter == null)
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
			this.ValidationEnabled = true;
			RaiseRefreshed();
		}

		/// <summary>
		/// Выключить валидацию всех полей
		/// </summary>
		public void DisableErrorValidation()
		{
			this.ValidationEnabled = false;
			RaiseRefreshed();
		}

		//Перед закрытием окна, если пользователь не сохранил данные, отключить валидацию и очистить поля

		public void ClearFields()
		{
			// Fields are nulled before DisableErrorValidation because its RaiseRefreshed is the
			// only notification; swapping the order would leave controls showing the old
			// selections.
			this.DriveUnitsPresenter = null;
			this.AxisYPresenter = null;
			this.CounterSpindlePresenter = null;
			this.RevolversInstalledPresenter = null;
			DisableErrorValidation();
		}
	}
}
