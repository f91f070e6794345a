// Stand-in for Unity's Localization package (UnityEngine.Localization, .Settings, .Tables, .Components) and the async handle of
// its resource manager. String tables live in memory and stay empty: the project ships no translation files, so a key resolves
// to the key itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    // Every operation here completes at once; Completed handlers run as soon as they are added.
    public struct AsyncOperationHandle<TObject>
    {
        public AsyncOperationHandle(TObject result) { Result = result; }
        public TObject Result { get; }
        public bool IsDone => true;
        /// <summary>
        /// Removing a handler does nothing in this stub, unlike Unity, whose remove takes the
        /// handler off the operation.
        /// </summary>
        public event Action<AsyncOperationHandle<TObject>> Completed { add => value(this); remove { } }
    }
}

namespace UnityEngine.Localization
{
    public struct LocaleIdentifier : IEquatable<LocaleIdentifier>
    {
        public LocaleIdentifier(string code) { Code = code ?? ""; }
        public LocaleIdentifier(CultureInfo culture) { Code = culture?.Name ?? ""; }
        public string Code { get; }
        public CultureInfo CultureInfo { get { try { return new CultureInfo(Code ?? ""); } catch (CultureNotFoundException) { return null; } } }
        public static implicit operator LocaleIdentifier(string code) => new LocaleIdentifier(code);
        public static implicit operator LocaleIdentifier(CultureInfo culture) => new LocaleIdentifier(culture);
        /// <summary>
        /// Besides a case-insensitive code match, this stub treats a code as equal to a culture of
        /// the same language, so "en" equals "en-US". Unity compares the codes alone.
        /// </summary>
        public bool Equals(LocaleIdentifier o) => string.Equals(Code, o.Code, StringComparison.OrdinalIgnoreCase)
            || CultureInfo != null && o.CultureInfo != null && (CultureInfo.Name == o.CultureInfo.Name || CultureInfo.TwoLetterISOLanguageName == o.Code || o.CultureInfo.TwoLetterISOLanguageName == Code);
        public override bool Equals(object o) => o is LocaleIdentifier l && Equals(l);
        public override int GetHashCode() => (Code ?? "").ToLowerInvariant().GetHashCode();
        public override string ToString() => Code;
    }

    public class Locale : ScriptableObject
    {
        public LocaleIdentifier Identifier { get; set; }
        public static Locale CreateLocale(LocaleIdentifier id) => new Locale { Identifier = id, name = id.Code };
    }

    public class LocalizedString
    {
        public delegate void ChangeHandler(string value);
        private event ChangeHandler m_Changed;
        public LocalizedString() { }
        public LocalizedString(TableReference tableReference, TableEntryReference entryReference) { TableReference = tableReference; TableEntryReference = entryReference; }
        public TableReference TableReference { get; set; }
        public TableEntryReference TableEntryReference { get; set; }
        public IList<object> Arguments { get; set; }
        public bool IsEmpty => TableReference.IsEmpty || TableEntryReference.IsEmpty;
        public void SetReference(TableReference table, TableEntryReference entry) { TableReference = table; TableEntryReference = entry; RefreshString(); }
        public AsyncOperationHandle<string> GetLocalizedString() => new AsyncOperationHandle<string>(Resolve(Arguments?.ToArray()));
        public AsyncOperationHandle<string> GetLocalizedString(params object[] arguments) => new AsyncOperationHandle<string>(Resolve(arguments));
        private string Resolve(object[] args) => LocalizationSettings.StringDatabase.GetLocalizedString(TableReference, TableEntryReference, args);
        /// <summary>
        /// Handlers added here run again only through RefreshString or SetReference, never when
        /// LocalizationSettings.SelectedLocale changes. Unity refreshes subscribed strings when the
        /// selected locale changes.
        /// </summary>
        public event ChangeHandler StringChanged
        {
            add { m_Changed += value; if (!IsEmpty) value(Resolve(Arguments?.ToArray())); }
            remove { m_Changed -= value; }
        }
        public bool RefreshString() { if (IsEmpty || m_Changed == null) return false; m_Changed(Resolve(Arguments?.ToArray())); return true; }
        public override string ToString() => $"{TableReference}/{TableEntryReference}";
    }

    public class LocalizedAsset<T> where T : Object
    {
        public TableReference TableReference { get; set; }
        public TableEntryReference TableEntryReference { get; set; }
    }
    public class LocalizedSprite : LocalizedAsset<Sprite> { }
}

namespace UnityEngine.Localization.Tables
{
    public struct TableReference
    {
        public string TableCollectionName { get; private set; }
        public bool IsEmpty => string.IsNullOrEmpty(TableCollectionName);
        public static implicit operator TableReference(string name) => new TableReference { TableCollectionName = name };
        public override string ToString() => TableCollectionName;
    }

    public struct TableEntryReference
    {
        public enum Type { Empty, Name, Id }
        public Type ReferenceType { get; private set; }
        public string Key { get; private set; }
        public long KeyId { get; private set; }
        public bool IsEmpty => ReferenceType == Type.Empty;
        public static implicit operator TableEntryReference(string key) => string.IsNullOrEmpty(key) ? default : new TableEntryReference { Key = key, ReferenceType = Type.Name };
        public static implicit operator TableEntryReference(long keyId) => new TableEntryReference { KeyId = keyId, ReferenceType = Type.Id };
        public override string ToString() => ReferenceType == Type.Id ? KeyId.ToString() : Key;
    }

    public class TableEntry
    {
        public string Key { get; internal set; }
        public long KeyId { get; internal set; }
        public string Value { get; set; }
    }
    public class StringTableEntry : TableEntry
    {
        public string GetLocalizedString(params object[] args) => args == null || args.Length == 0 ? Value : string.Format(Value, args);
    }

    public abstract class LocalizationTable : ScriptableObject
    {
        public string TableCollectionName { get; set; }
        public LocaleIdentifier LocaleIdentifier { get; set; }
    }

    public class DetailedLocalizationTable<TEntry> : LocalizationTable where TEntry : TableEntry, new()
    {
        private readonly Dictionary<long, TEntry> m_Entries = new Dictionary<long, TEntry>();
        public ICollection<TEntry> Values => m_Entries.Values;
        public int Count => m_Entries.Count;
        public TEntry GetEntry(string key) => m_Entries.Values.FirstOrDefault(e => e.Key == key);
        public TEntry GetEntry(long keyId) => m_Entries.TryGetValue(keyId, out var e) ? e : null;
        public TEntry GetEntryFromReference(TableEntryReference r) => r.ReferenceType == TableEntryReference.Type.Id ? GetEntry(r.KeyId) : GetEntry(r.Key);
    }
    public class StringTable : DetailedLocalizationTable<StringTableEntry> { }
}

namespace UnityEngine.Localization.Settings
{
    public class LocalesProvider
    {
        public List<Locale> Locales { get; } = new List<Locale>();
        public Locale GetLocale(LocaleIdentifier id) => Locales.FirstOrDefault(l => l.Identifier.Equals(id));
        public void AddLocale(Locale locale) { if (GetLocale(locale.Identifier) == null) Locales.Add(locale); }
    }

    public class LocalizedStringDatabase
    {
        private readonly Dictionary<(string, string), StringTable> m_Tables = new Dictionary<(string, string), StringTable>();
        public StringTable GetTable(TableReference table, Locale locale = null)
        {
            locale = locale ?? LocalizationSettings.SelectedLocale;
            var key = (table.TableCollectionName ?? "", locale?.Identifier.Code ?? "");
            // A table missing for a name and locale code is made empty on first request and kept.
            // Unity instead loads tables from the project's assets.
            if (!m_Tables.TryGetValue(key, out var t)) m_Tables[key] = t = new StringTable { TableCollectionName = key.Item1, LocaleIdentifier = key.Item2, name = key.Item1 };
            return t;
        }
        public AsyncOperationHandle<StringTable> GetTableAsync(TableReference table, Locale locale = null) => new AsyncOperationHandle<StringTable>(GetTable(table, locale));
        public string GetLocalizedString(TableReference table, TableEntryReference entry, object[] arguments = null, Locale locale = null)
        {
            var e = GetTable(table, locale).GetEntryFromReference(entry);
            if (e == null && entry.ReferenceType == TableEntryReference.Type.Id)
                e = GetTable(table, LocalizationSettings.AvailableLocales.Locales.FirstOrDefault()).GetEntry(entry.KeyId) is StringTableEntry d ? GetTable(table, locale).GetEntry(d.Key) ?? d : null;
            return e != null ? e.GetLocalizedString(arguments) : entry.ToString();
        }
    }

    public static class LocalizationSettings
    {
        private static Locale s_Selected;
        public static LocalesProvider AvailableLocales { get; } = CreateLocales();
        /// <summary>
        /// Only English is available in this stub. Unity lists the locales set up in the project.
        /// </summary>
        private static LocalesProvider CreateLocales() { var p = new LocalesProvider(); p.AddLocale(Locale.CreateLocale("en")); return p; }
        public static LocalizedStringDatabase StringDatabase { get; } = new LocalizedStringDatabase();
        public static AsyncOperationHandle<object> InitializationOperation => new AsyncOperationHandle<object>(null);
        public static event Action<Locale> SelectedLocaleChanged;
        public static Locale SelectedLocale
        {
            get => s_Selected ?? (s_Selected = AvailableLocales.Locales.FirstOrDefault());
            set { if (s_Selected == value) return; s_Selected = value; SelectedLocaleChanged?.Invoke(value); }
        }
    }
}

namespace UnityEngine.Localization.Components
{
    public class LocalizeStringEvent : MonoBehaviour
    {
        public class StringUnityEvent : UnityEvent<string> { }
        private LocalizedString m_StringReference = new LocalizedString();
        /// <summary>
        /// Subscribes when constructed and never unsubscribes. Unity hooks the string up in
        /// OnEnable and lets go of it in OnDisable.
        /// </summary>
        public LocalizeStringEvent() { m_StringReference.StringChanged += Update; }
        public StringUnityEvent OnUpdateString { get; set; } = new StringUnityEvent();
        public LocalizedString StringReference
        {
            get => m_StringReference;
            set { m_StringReference.StringChanged -= Update; m_StringReference = value; if (value != null) value.StringChanged += Update; }
        }
        private void Update(string value) => OnUpdateString.Invoke(value);
        public void RefreshString() => m_StringReference?.RefreshString();
    }
}
