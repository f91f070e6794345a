/*
 * Exposes a PostprocessorRequest to a form by forwarding Email, LicId, AppName and MachineList to
 * it, and validates Email through IDataErrorInfo. The check is gated by EmailValidationEnabled
 * from the base class and delegates to the request's IsValidEmail. Since the forwarding setters
 * don't notify, RaiseRefreshed must be called after changing values in code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ObmeMexLocalization.Properties;

namespace ObmeMex.Model.Presenters
{
	public class PostprocessorRequestPresenter : RequestPresenter, IDataErrorInfo, INotifyPropertyChanged
	{
        /// <summary>
        /// Created once per presenter and never replaced, so every forwarding property reads and
        /// writes this same instance.
        /// </summary>
        public PostprocessorRequest PostprocessorRequest { get; } = new PostprocessorRequest();
		public String Email
		{
			get { return this.PostprocessorRequest.Email; }
			set { this.PostprocessorRequest.Email = value; }
		}
		public Int32 LicId
		{
			get { return this.PostprocessorRequest.LicId; }
			set { this.PostprocessorRequest.LicId = value; }
		}
		public String AppName
		{
			get { return this.PostprocessorRequest.AppName; }
			set { this.PostprocessorRequest.AppName = value; }
		}
		public List<Machine> MachineList
		{
			get { return this.PostprocessorRequest.MachineList; }
			set { this.PostprocessorRequest.MachineList = value; }
		}

		public string Error { get; }

		/// <summary>
		/// Включена ли валидация
		/// </summary>
		public bool MessageValidationEnabled { get; set; }

		public string this[string columnName]
		{
			get
			{
				string result = string.Empty;

				switch (columnName)
				{
					case "Email":
						// Yields the message when validation is on and IsValidEmail fails, for
						// example for an empty address or one ending in the domain that
						// Request.IsTelberaDomain rejects.
						if (this.EmailValidationEnabled && !this.PostprocessorRequest.IsValidEmail())
							result = ObmeMexLocalization.Properties.Strings.MsgIncorrectEmail;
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
			// Both flags are turned on, but the indexer consults only the email flag.
			this.EmailValidationEnabled = true;
			this.MessageValidationEnabled = true;
			RaiseRefreshed();
		}

		public void RaiseRefreshed()
		{
			OnPropertyChanged(new PropertyChangedEventArgs("Email"));
			OnPropertyChanged(new PropertyChangedEventArgs("LicId"));
			OnPropertyChanged(new PropertyChangedEventArgs("AppName"));
			OnPropertyChanged(new PropertyChangedEventArgs("MachineList"));
		}
	}
}
