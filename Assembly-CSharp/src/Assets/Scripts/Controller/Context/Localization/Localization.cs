/*
 * Wraps Unity Localization for the single string table named by
 * PublicConstants.LocalizationTableName. PreloadStringsData loads the default-culture copy of that
 * table asynchronously. GetEnglishStringValue and GetLocalizedStringByValue then read that copy
 * synchronously, so they return table text only after the load callback has stored it. CurrentLCID
 * and SetLocale read and switch the selected locale through culture LCIDs, and GetLocalizedString
 * resolves a key in whichever locale is selected. Keys are the member names of the enums nested in
 * StringsKeys, and failures are logged through MLogger and turned into fallback values instead of
 * exceptions.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;

namespace Assets.Scripts.Controller.Context.Localization
{
    /// <summary>
    /// Класс контекста локализации приложения
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// Set only inside the preload completion callback, just before the table is stored; it
        /// stays false until that callback runs.
        /// </summary>
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Default-culture copy of the table, filled once by PreloadStringsData and read by
        /// GetEnglishStringValue and GetLocalizedStringByValue.
        /// </summary>
        private static DetailedLocalizationTable<StringTableEntry> m_DefaultLocaleStringTable;
        public static DetailedLocalizationTable<StringTableEntry> DefaultLocaleStringTable => m_DefaultLocaleStringTable;

        /// <summary>
        /// Метод получения данных локализации
        /// </summary>
        public static void PreloadStringsData()
        {
            // The Unity truthiness check means a request starts only while no table has been
            // stored yet.
            if (!m_DefaultLocaleStringTable)
            {
                // The locale is the available locale matching the default-culture constant, not
                // the selected one, so this table does not follow SetLocale.
                var async = LocalizationSettings.StringDatabase.GetTableAsync(PublicConstants.LocalizationTableName, LocalizationSettings.AvailableLocales.GetLocale(PublicConstants.LocalizationDefaultCulture));
                // Nothing waits on the handle here; completion is visible only through
                // IsInitialized or a non-null DefaultLocaleStringTable.
                async.Completed += (table) =>
                {
                    IsInitialized = true;
                    m_DefaultLocaleStringTable = table.Result;
                };
            }
        }

        /// <summary>
        /// Текущий идентификатор культуры локализации
        /// </summary>
        public static int CurrentLCID
        {
            get
            {
                // Returned when there is no selected locale, when its culture is unknown, or when
                // reading the locale throws.
                int lcid = 1033;

                try
                {
                    Locale locale = LocalizationSettings.SelectedLocale;
                    if (locale)
                    {
                        // A culture whose English name contains "Unknown" has no usable LCID, so
                        // the fallback stays.
                        if (!locale.Identifier.CultureInfo.EnglishName.Contains("Unknown"))
                            lcid = locale.Identifier.CultureInfo.LCID;
                    }
                }
                catch(Exception ex)
                {
                    MLogger.Error(ex);
                }

                return lcid;
            }
        }

        /// <summary>
        /// Returns true only when an available locale matches the culture built from lcid. Zero or
        /// negative ids return false at once. An id that CultureInfo rejects throws, and the error
        /// is logged before false is returned. The change affects GetLocalizedString but not
        /// DefaultLocaleStringTable.
        /// </summary>
        public static bool SetLocale(int lcid)
        {
            if (lcid <= 0)
                return false;

            try
            {
                Locale newLocale = LocalizationSettings.AvailableLocales.GetLocale(new System.Globalization.CultureInfo(lcid));
                if (newLocale)
                {
                    LocalizationSettings.SelectedLocale = newLocale;
                    return true;
                }
            }
            catch(Exception ex)
            {
                MLogger.Error(ex);
            }

            return false;
        }

        /// <summary>
        /// Matches text case-insensitively, using the current culture, against the member names of
        /// each enum nested in StringsKeys, and returns true on the first hit; for example "mbok"
        /// matches Message.MBOk. Nested types that are not enums are skipped, and an error in one
        /// type is logged without stopping the scan of the rest.
        /// </summary>
        public static bool IsLocalizableTableKey(string text)
        {
            try
            {
                foreach (Type keysType in typeof(StringsKeys).GetNestedTypes())
                {
                    try
                    {
                        if (!keysType.IsEnum)
                            continue;

                        foreach (object value in keysType.GetEnumValues())
                        {
                            if (value.ToString().Equals(text, StringComparison.CurrentCultureIgnoreCase))
                                return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        MLogger.Error(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                MLogger.Error(ex);
            }

            return false;
        }

        /// <summary>
        /// Each nested enum groups keys by UI area. Only member names matter, because callers pass
        /// them through ToString as table keys, so renaming a member changes the key it looks up.
        /// </summary>
        public class StringsKeys
        {

			public enum ImportSchemeErrors
			{
				ISErrorXMLNodeChildsCount,
				ISErrorMachineNodeImageFile,
				ISError3DModelFile,
				ISErrorLoadToolBlock
			}

			public enum OpenFileDialog
			{
				OFDTextSelectPreview,
				OFDTextSelectFile,
				OFDTextSelectSchemeFolderDest,
				OFDTextSchemeFolder,
				OFDTextApplication,
				OFDTextSupportedExt,
				OFDTextSerializedMechanism,
				OFDSelectSerializedMechanism
			}

			public enum ToolBar
			{
				MItemAddMechanism,
				MItemFile,
				MItemSettings,
				MItemHelp,
				MItemNew,
				MItemOpen,
				MItemOpenRecent,
				MItemSave,
				MItemSaveAs,
				MItemExport
			}

			public enum Menu
			{
				MItemAddMechanismToLibrary,
				MItemRefreshItems,
				MItemAddEndEffector,
				MItemRemoveEndEffector
			}

			public enum AssemblyInspector
			{
				TooltipExternalAxisId,
				TooltipRobotAxisId
			}

			public enum MechanismsTreeView
			{
				TItemMechanisms,
				TItemSTMEndEffectors
			}

			public enum MechanismTypes
			{
				MItemMechanism,
				MItem6AxesRobot,
				MItem6AxesRobotHeavyDuty,
				MItem6AxesCobot,
				MItemEndEffector,
				MItemCompositeEndEffector,
				MItemTable,
				MItemFixedTable,
				MItem1AxisTable,
				MItem2AxesTable,
				MItemRail,
				MItemPortal,
				MItemTBot,
				MItemHBot,
				MItemFixedObject,
				MAllItems,
				MItemMillingMachine,
				MItemSwissTypeMachine,
				MItemRobotOnLinearAxis,
				MItemDeltaRobot,
				MItemOppositeRotaryPositioner2Axes,
				MItemAxialRotaryPositioner2Axes,
				MItemParallelRotaryPositioner2Axes,
				MItemPanAndTilt,
				MItemMachineOnLinearAxis,
				MItemLinearPortal,
				MItemRotaryPositioner
			}
			
			public enum Message
			{
				MBOk,
				MBYes,
				MBNo,
				MBCancel,
				MBHelp,
				MBContinue,
				MBWarning,
				MBError,
				MBHide,
				MBNew,
				MBCached,
				MBSaveChangesTo,
				MBIsEmpty,
				MBPleaseSelectJoint,
				MBConnectionRefused,
				MBCheckConnection,
				MBGeneratingQRError,
				MBWelcomeToMM,
				MBAtLeastOneRobot,
				MBWillRemovedFromAssembly,
				MBSTMEESelectedInSocketRemoveConfirm,
				MBUnlink,
				MBUnlinkMechanisms,
				MBUnlinkFrom,
				MBNotAttachedEndEffectors,
				MBAlreadyExistsAddress,
				MBAlreadyExistsAxisId,
				MBWilReplacedFromTo,
				MBLicenseBlocked,
				MBLicenseChecking,
				MBMechAlreadyExists,
				MBMillMachinesRestriction,
				MBManuallyCreatedMachine,
				MBNodesUseSameAxis,
				MBIsDefinedAsAxis,
				MBCannotAddMore5Axes,
				MBOnlySameBrands,
				MBLoadSchemeError,
				MBLoadMainSchemeDaraError,
				MBUnsupportedRobotScheme,
				MBMechanismsNotFound,
				MBAtLeastOneMillMachine,
				MBAtLeastOneSwissMachine,
				MBReplaceExistingRobot,
				MBParseMechanismSourceError,
				MBAppModeIsNotStable,
				MBIncorrectMinMaxValues,
				MBAtLeastOneRobotWithActiveTool
			}

			public enum Text
			{
				TextLoading,
				TextLoad,
				TextConvert,
				TextEndEffectorModel,
				TextTCP,
				TextBaseConnector,
				TextConnector,
				TextWorldCS,
				TextRobotFlange,
				TextParent,
				TextBase,
				TextBaseCS,
				TextGeometryCS,
				TextJoint,
				TextJoint1,
				TextJoint2,
				TextJoint3,
				TextJoint4,
				TextJoint5,
				TextJoint6,
				TextJoint7,
				TextJoint2_1,
				TextJoint2_2,
				TextNewProject,
				TextCurrent,
				TextDefault,
				Text3DModelColors,
				TextAxisId,
				TextAddress,
				TextAxisIdPropIn,
				TextCollisionIgnore,
				TextSelect,
				TextEulerAngles,
				TextQuaternion,
				TextRadians,
				TextMachineCS,
				TextBaseCSTransformMode,
				TextMachineCSTransformMode,
				TextAllSpotAxes,
				TextCustom,
				TextFlange,
				TextFromFile,
				TextNotSelected,
				TextSocket,
				TextSockets,
				TextTool,
				TextTools,
				TextSpindle,
				TextCounterSpindle,
				TextX1ToolsSockets,
				TextBTools,
				TextY2Sockets,
				TextZ2Sockets,
				TextTurnTools,
				TextDriveTools,
				TextMainAxialTools,
				TextCounterAxialTools,
				TextCounterTools,
				TextSubSpindleTools,
				TextWorkpiece,
				TextMilling,
				TextLatheCutting,
				TextJetCutter,
				TextPunch,
				TextWire,
				TextCutter6D,
				TextWelder,
				TextAdditiveTool,
				TextHeatTreatment,
				TextPainter,
				TextGripping,
				TextFixed,
				TextLinear,
				TextRotary,
				TextUnknown,
				TextLeftLatheSpindle,
				TextRightLatheSpindle,
				TextApproach,
				TextReturn,
				TextAssemblyEquip,
				TextChannel,
				TextShared,
				TextItemOptions,
				TextContinues,
				TextIndexed,
				TextManual,
				TextRobotChannel,
				TextClassic,
				TextSpotAxis,
				TextIgnoreAll,
				TextIgnore,
				TextAbort,
				TextProblemInFile,
				TextAxisBActiveToolBlock,
				TextWorkpieceConnector,
				TextAdditiveConnector,
				TextWeldingConnector,
				TextWireConnector,
				TextPunchConnector,
				TextJetConnector,
				TextLatheConnector,
				TextMillConnector,
				TextCutter6DConnector,
				TextSupportedApplications,
			}
		}

		/// <summary>
		/// Синхронный метод получения локализации из StringTable
		/// </summary>
		public static string GetEnglishStringValue(string key)
        {
            // Reads the preloaded default-culture table directly, with no async work. Before the
            // preload callback runs, the table is null, so the call throws, the error is logged
            // and an empty string is returned. A key that is not in the table also gives an empty
            // string.
            try
            {
                var tableValue = DefaultLocaleStringTable.GetEntry(key);
                if (tableValue != null)
                    return tableValue.Value;
            }
            catch(Exception ex)
            {
                MLogger.Error(ex);
            }

            return "";
        }

        /// <summary>
        /// The key is the enum member name; for example Message.MBOk looks up "MBOk".
        /// </summary>
        public static string GetEnglishStringValue(Enum key) => GetEnglishStringValue(key.ToString());


        /// <summary>
        /// Reverse lookup: finds the key id whose default-culture text equals value exactly, with
        /// ordinal and case-sensitive comparison, then returns that entry's text in the selected
        /// locale. When no entry matches, or on error, value is returned unchanged.
        /// </summary>
        public static async Task<string> GetLocalizedStringByValue(string value)
        {
            try
            {
                long m_CurrentTranslationKeyId = -1;
                // The loop does not break, so when several entries share the same text the last
                // one visited wins.
                foreach (var locale in DefaultLocaleStringTable.Values)
                {
                    if (locale.Value.Equals(value))
                        m_CurrentTranslationKeyId = locale.KeyId;
                }

                // The starting value of -1 means no entry matched, so the method falls through to
                // return the input value.
                if (m_CurrentTranslationKeyId >= 0)
                {
                    var op = new LocalizedString() { TableReference = PublicConstants.LocalizationTableName, TableEntryReference = m_CurrentTranslationKeyId }.GetLocalizedString();
                    // Polls the operation, yielding between checks, until it finishes, then reads
                    // its result.
                    while (!op.IsDone)
                        await Task.Yield();

                    return op.Result;
                }
            }
            catch (Exception ex)
            {
                MLogger.Error(ex);
            }

            return value;
        }

        /// <summary>
        /// Resolves key in the currently selected locale. Arguments are attached only when at least
        /// one is given, so an empty array behaves like null. Any exception is logged and an empty
        /// string is returned.
        /// </summary>
        public static async Task<string> GetLocalizedString(TableEntryReference key, object[] args = null)
        {
            try
            {
                var localizedString = new LocalizedString() { TableReference = PublicConstants.LocalizationTableName, TableEntryReference = key };
                if (args != null && args.Length > 0)
                    localizedString.Arguments = args;

                var op = localizedString.GetLocalizedString();

                while (!op.IsDone)
                    await Task.Yield();

                return op.Result;
            }
            catch(Exception ex)
            {
                MLogger.Error(ex);
            }

            return "";
        }

        /// <summary>
        /// The member name converts implicitly to a TableEntryReference, so this call goes through
        /// the overload above with a name key.
        /// </summary>
        public static async Task<string> GetLocalizedString(Enum key, object[] args = null) => await GetLocalizedString(key.ToString(), args);
    }

}
