/*
 * Base for request forms that supplies PropertyChanged raising and the email validation flag read
 * by derived indexers.
 */
using System.ComponentModel;

namespace ObmeMex.Model.Presenters
{
	/// <summary>
	/// Базовый класс для запроса
	/// </summary>
	abstract public class RequestPresenter : INotifyPropertyChanged
	{
		protected void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, e);
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Включена ли валидация Email
		/// </summary>
		public bool EmailValidationEnabled { get; set; }

		/// <summary>
		/// Raises only "Email", which makes bindings re-query the derived indexer for that column.
		/// </summary>
		public void EnableMailValidation()
		{
			this.EmailValidationEnabled = true;
			OnPropertyChanged(new PropertyChangedEventArgs("Email"));
		}
	}
}
