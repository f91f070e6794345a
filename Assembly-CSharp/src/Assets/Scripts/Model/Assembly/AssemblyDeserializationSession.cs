using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Model.Mechanisms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using static Assets.Scripts.Controller.Context.Localization.Localization.StringsKeys;

namespace Assets.Scripts.Model.Assembly
{
    /// <summary>
    /// Сессия десериализации сборки
    /// </summary>
    public class AssemblyDeserializationSession
    {
        /// <summary>
        /// Возможные варианты действий при ошибке загрузки узла схемы сборки
        /// </summary>
        public enum LoadingSchemeErrorSelectedOption
        {
            /// <summary>
            /// Игнорировать
            /// </summary>
            Ignore,

            /// <summary>
            /// Игнорировать всё
            /// </summary>
            IgnoreAll,

            /// <summary>
            /// Прервать загрузку
            /// </summary>
            Abort,
        }

        /// <summary>
        /// Выбранное пользователем действие при ошибке загрузки какого-либо узла схемы сборки
        /// </summary>
        private LoadingSchemeErrorSelectedOption m_LoadingSchemeErrorSelectedOption;

        /// <summary>
        /// Были ли очищены данные
        /// </summary>
        private bool IsCleared = true;

        /// <summary>
        /// Возвращает или задаёт коллекцию схемы сборки
        /// </summary>
        public List<SCType> SCCollectionItems { get; private set; } = new List<SCType>();

        /// <summary>
        /// Возвращает или задаёт коллекцию шаблонов и созданных по ним концевых эффекторов
        /// </summary>
        public List<(SCType Template, EndEffector NewMechanism)> TemplateEndEffectors { get; private set; } = new List<(SCType, EndEffector)>();

        /// <summary>
        /// Возвращает или задаёт коллекцию станка сборки
        /// </summary>
        public SCType MachineCollectionItem { get; private set; }

        /// <summary>
        /// Возвращает или задает схему
        /// </summary>
        public SCType Schema { get; private set; }

        /// <summary>
        /// Возвращает или задаёт способ задания габаритных размеров робота
        /// </summary>
        public SCType MachineDimmensions { get; private set; }

        /// <summary>
        /// Возвращает или задаёт способ задания параметров текущего состояния робота
        /// </summary>
        public SCType MachineStateParameters { get; private set; }

        /// <summary>
        /// Возвращает путь до папки, хранящей XML-схему сборки
        /// </summary>
        public string XMLSchemeFolder { get; private set; }

        /// <summary>
        /// Была ли запущена проверка отмены импорта
        /// </summary>
        public bool IsStartedCheckForImportCancellation { get; private set; }

        /// <summary>
        /// Была ли запрошена отмена импорта
        /// </summary>
        public bool IsCancelImportRequested { get; private set; }

        /// <summary>
        /// Событие отмены импорта
        /// </summary>
        private event UnityEngine.Events.UnityAction CancelImportCallback;

        private void Log(string message)
        {
            MLogger.Log("[AssemblyDeserializationSession] " + message, LogLevels.Info, true);
        }

        /// <summary>
        /// Начать новую сессию
        /// </summary>
        public void Start(UnityEngine.Events.UnityAction cancelImportCallback = null)
        {
            // Clearing first means a session that was never cleared is reset before reuse; when
            // IsCleared is already true, Clear returns at once and leaves XMLSchemeFolder and the
            // cancellation flag as they were.
            Clear();

            Log("Start new session");

            // Set only after Clear so that the next Clear call actually resets the collections
            // instead of returning early.
            IsCleared = false;

            // The callback is kept until Clear; passing null means InvokeCancelImport only raises
            // IsCancelImportRequested.
            CancelImportCallback = cancelImportCallback;
        }

        /// <summary>
        /// Очистить данные
        /// </summary>
        public void Clear()
        {
            // Repeated calls are cheap and idempotent: after one clear nothing is logged or reset
            // until Start marks the session dirty again.
            if (IsCleared)
            {
                return;
            }

            Log("Start clearing");

            IsCancelImportRequested = false;

            SCCollectionItems.Clear();
            TemplateEndEffectors.Clear();

            MachineCollectionItem = null;
            Schema = null;
            MachineDimmensions = null;
            MachineStateParameters = null;

            // Ignore is the state that makes ErrorOnImportScheme ask the user again, so a new
            // session never inherits IgnoreAll or Abort.
            m_LoadingSchemeErrorSelectedOption = LoadingSchemeErrorSelectedOption.Ignore;
            CancelImportCallback = null;

            IsCleared = true;

            Log("End clearing");
        }

        /// <summary>
        /// Заполняет коллекции новыми данными
        /// </summary>
        /// <param name="scCollectionItems">Новая коллекция схемы сборки</param>
        /// <param name="pathToXml">Путь до XML-файла схемы сборки</param>
        public void SetSCCollectionItems(List<SCType> scCollectionItems, string pathToXml)
        {
            // Items are appended, not replacing earlier ones, so calling this twice in one session
            // accumulates both lists.
            SCCollectionItems.AddRange(scCollectionItems);

            // The last item is taken as the machine collection; an empty list makes Last throw
            // before any field is set.
            MachineCollectionItem = scCollectionItems.Last();
            // Each child is looked up by type first and by id only when the type lookup gives
            // nothing, so a node matching by type wins over one matching by id.
            Schema = MachineCollectionItem.GetChildByType("Schema");
            if (!Schema)
            {
                Schema = MachineCollectionItem.GetChildById("Schema");
            }
            MachineDimmensions = MachineCollectionItem.GetChildByType("MachineDimensions");
            if (!MachineDimmensions)
            {
                MachineDimmensions = MachineCollectionItem.GetChildById("MachineDimensions");
            }
            MachineStateParameters = MachineCollectionItem.GetChildByType("MachineStateParameters");
            if (!MachineStateParameters)
            {
                MachineStateParameters = MachineCollectionItem.GetChildById("MachineStateParameters");
            }

            // The folder always ends with a backslash, so callers can append a file name directly,
            // e.g. "C:\cell\scheme.xml" gives "C:\cell\".
            XMLSchemeFolder = Path.GetDirectoryName(pathToXml) + @"\";
        }

        /// <summary>
        /// Отработать ошибку при импорте узла схемы сборки
        /// </summary>
        /// <param name="message">Текст с информацией об ошибке</param>
        /// <returns>Был ли прерван импорт</returns>
        public async Task<bool> ErrorOnImportScheme(string message)
        {
            bool abort = false;

            // Raised for the whole handling, including the awaited dialog, so other code can see
            // that a decision is still pending.
            IsStartedCheckForImportCancellation = true;

            try
            {
                Log("Handle error on import scheme: " + message);

                // Only the Ignore state shows the dialog; once IgnoreAll or Abort is chosen, later
                // errors in the same session are decided without asking.
                if (m_LoadingSchemeErrorSelectedOption == LoadingSchemeErrorSelectedOption.Ignore)
                {
                    MessageBoxPanel messageBox = UIContext.MessageBox;
                    MessageBoxPanel.MessageBoxResult messageBoxResult;
                    string textProblemInFile = await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextProblemInFile);
                    string text = textProblemInFile + @" " + message;
                    string mbWarning = await Localization.GetLocalizedString(Localization.StringsKeys.Message.MBWarning);
                    string textIgnoreAll = await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextIgnoreAll);
                    string textIgnore = await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextIgnore);
                    string textAbort = await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextAbort);
                    // Button order is "ignore all" as the left additional button, "ignore" on the
                    // left and "abort" on the right; the checks below depend on that mapping.
                    messageBoxResult = await messageBox.ShowWithAdditionalOption(text, mbWarning, textIgnoreAll, textIgnore, textAbort);
                    if (messageBoxResult == MessageBoxPanel.MessageBoxResult.LeftAdditButtonClick)
                    {
                        Log("Selected ignore all");

                        m_LoadingSchemeErrorSelectedOption = LoadingSchemeErrorSelectedOption.IgnoreAll;
                    }
                    else if (messageBoxResult == MessageBoxPanel.MessageBoxResult.LeftButtonClick)
                    {
                        Log("Selected ignore");

                        m_LoadingSchemeErrorSelectedOption = LoadingSchemeErrorSelectedOption.Ignore;
                    }
                    else if (messageBoxResult == MessageBoxPanel.MessageBoxResult.RightButtonClick)
                    {
                        Log("Selected abort");

                        m_LoadingSchemeErrorSelectedOption = LoadingSchemeErrorSelectedOption.Abort;
                    }
                    else
                    {
                        // Any other result, such as closing the box, is treated as a single
                        // ignore, so the next error asks again.
                        Log("Selected default option (ignore)");

                        m_LoadingSchemeErrorSelectedOption = LoadingSchemeErrorSelectedOption.Ignore;
                    }
                }

                // Checked outside the dialog branch so that every error after an Abort choice also
                // returns true and re-raises the cancellation.
                if (m_LoadingSchemeErrorSelectedOption == LoadingSchemeErrorSelectedOption.Abort)
                {
                    Log("Cancel import");

                    InvokeCancelImport();
                    abort = true;
                }
            }
            catch (Exception ex)
            {
                // A failure while showing the dialog or loading strings is logged and swallowed;
                // the import then continues as not aborted.
                MLogger.Error(ex);
            }

            // Reset after the try block so the flag is cleared whether the handling succeeded or
            // threw.
            IsStartedCheckForImportCancellation = false;

            return abort;
        }

        /// <summary>
        /// Запустить процесс отмены импорта сборки
        /// </summary>
        public void InvokeCancelImport()
        {
            IsCancelImportRequested = true;

            // The flag is set before the callback so code run by the callback already sees the
            // cancellation request.
            CancelImportCallback?.Invoke();
        }
    }
}
