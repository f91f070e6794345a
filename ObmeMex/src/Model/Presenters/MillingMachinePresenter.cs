/*
 * Holds the milling axis choice for a form and validates only MillingAxesPresenter, which reports
 * "not selected" while it is null and validation is on. MillingAxes is refreshed along with it but
 * is neither validated nor cleared. Enabling or disabling validation toggles the flag and
 * re-raises both properties so bound controls pick up the new error state.
 */
using System.ComponentModel;
using ObmeMex.Model.Presenters.EnumPresenters;
using static ObmeMex.View.ChildPages.MillingMachine;
using ObmeMexLocalization.Properties;

namespace ObmeMex.Model.Presenters
{
	public class MillingMachinePresenter : IDataErrorInfo, INotifyPropertyChanged
	{
		public MillingAxes MillingAxes { get; set; }
		public MillingAxesPresenter MillingAxesPresenter { get; set; }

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
			OnPropertyChanged(new PropertyChangedEventArgs("MillingAxes"));
			OnPropertyChanged(new PropertyChangedEventArgs("MillingAxesPresenter"));
		}

		/// <summary>
		/// Включена ли валидация
		/// </summary>
		public bool MillingAxesValidationEnabled { get; set; }

		public string Error { get; }

		public string this[string columnName]
		{
			get
			{
				string result = string.Empty;

				switch (columnName)
				{
					case "MillingAxesPresenter":
						if (this.MillingAxesValidationEnabled && this.MillingAxesPresenter == null)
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
			this.MillingAxesValidationEnabled = true;
			RaiseRefreshed();
		}

		/// <summary>
		/// Выключить валидацию всех полей
		/// </summary>
		public void DisableErrorValidation()
		{
			this.MillingAxesValidationEnabled = false;
			RaiseRefreshed();
		}

		//Перед закрытием окна, если пользователь не сохранил данные, отключить валидацию и очистить поля

		public void ClearFields()
		{
			// Only MillingAxesPresenter is cleared, before DisableErrorValidation notifies, so the
			// control empties and its error disappears in the same refresh.
			this.MillingAxesPresenter = null;
			DisableErrorValidation();
		}
	}
}
