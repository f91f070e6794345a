/*
 * Exposes a SupportRequest's fields as bindable properties and reports email and message errors
 * through IDataErrorInfo. Every wrapper property reads and writes the one SupportRequest instance,
 * which is created with the presenter and never replaced. Two flags gate the checks:
 * EmailValidationEnabled for Email and MessageValidationEnabled for Message. EnableMsgValidation
 * turns on only the message check, while EnableErrorValidation turns on both and refreshes every
 * bound property.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ObmeMexLocalization.Properties;

namespace ObmeMex.Model.Presenters
{
    public class SupportRequestPresenter : RequestPresenter, IDataErrorInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// Get-only and initialized once, so all wrapper properties below share this instance for
        /// the presenter's lifetime.
        /// </summary>
        public SupportRequest SupportRequest { get; } = new SupportRequest();

        public string Email
        {
            get => SupportRequest.Email;
            set => SupportRequest.Email = value;
        }

        public string Message
        {
            get => SupportRequest.Message;
            set => SupportRequest.Message = value;
        }

        public int LicId
        {
            get => SupportRequest.LicId;
            set => SupportRequest.LicId = value;
        }

        public string AppName
        {
            get => SupportRequest.AppName;
            set => SupportRequest.AppName = value;
        }

        public string AppVersion
        {
            get => SupportRequest.AppVersion;
            set => SupportRequest.AppVersion = value;
        }

        public string DistribId
        {
            get => SupportRequest.DistribId;
            set => SupportRequest.DistribId = value;
        }

        public string Revision
        {
            get => SupportRequest.Revision;
            set => SupportRequest.Revision = value;
        }

        public List<AttachedFile> AttachedFilesList
        {
            get => SupportRequest.AttachedFilesList;
            set => SupportRequest.AttachedFilesList = value;
        }

        /// <summary>
        /// No object-level error; errors are reported per property through the indexer.
        /// </summary>
        public string Error => null;
        public string UpdaterExeFileName { get; set; }

        public bool MessageValidationEnabled { get; set; } = false;

        /// <summary>
        /// Bound by DefaultRequest.xaml. The description width is the page's design width (700)
        /// less the description style's margins. The index header icon is a blank placeholder, and
        /// the status column's button removes the attachment (BtnRemove_Click).
        /// </summary>
        public double InternalWidth => 690;
        public string IndexIconSource => "pack://application:,,,/ObmeMex;component/Resources/index.png";
        public string StatusIconValue => Strings.BtnRemove;
        public bool StatusIconEnabled => true;

        /// <summary>
        /// Email is judged by SupportRequest.IsValidEmail and Message by IsValidMessage, each only
        /// while its flag is set; any other name gives an empty string.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string checkResult = string.Empty;
                switch (columnName)
                {
                    case nameof(Email):
                        if (EmailValidationEnabled && !SupportRequest.IsValidEmail())
                            checkResult = Strings.MsgIncorrectEmail;
                        break;
                    case nameof(Message):
                        if (MessageValidationEnabled && !SupportRequest.IsValidMessage())
                            checkResult = Strings.MsgRequiredChars;
                        break;
                }

                return checkResult;
            }
        }

        public void EnableErrorValidation()
        {
            EmailValidationEnabled = true;
            MessageValidationEnabled = true;
            RaiseRefreshed();
        }

        /// <summary>
        /// Raises a change for Message only, so just that field's error is re-evaluated and email
        /// errors stay hidden until EnableErrorValidation.
        /// </summary>
        public void EnableMsgValidation()
        {
            MessageValidationEnabled = true;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Message)));
        }

        /// <summary>
        /// Setters forward to SupportRequest without raising change events, so this refresh is what
        /// makes bound views re-read these four properties and their errors.
        /// </summary>
        public void RaiseRefreshed()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Email)));
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Message)));
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(UpdaterExeFileName)));
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(AttachedFilesList)));
        }
    }
}
