/*
 * Inserts a value into a message at a placeholder such as %p or %s, padding it with spaces so it
 * does not run into the surrounding words. ResolvePhrase first turns localizable table keys in
 * both the message and the phrase into localized text. It then passes the result to
 * ConvertReservedName with the %p pattern set.
 */
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context.Localization;
using System;
using System.Threading.Tasks;

namespace Assets.Scripts.Helper.Data
{
    public class PhraseResolver
    {
        /// <summary>
        /// Разрешенные паттерны для вставки строки (топик)
        /// </summary>
        public static readonly string[] CAMReservedNames = { "%s", "% s", "%S", "% S", "％s", "％ s", "％S", "％ S" };
        /// <summary>
        /// Each set lists the placeholder with and without a space, in both letter cases, and with
        /// the full-width percent sign; patterns are tried in array order.
        /// </summary>
        public static readonly string[] PhraseReservedNames = { "%p", "% p", "%P", "% P", "％p", "％ p", "％P", "％ P" };

        public static async Task<string> ResolvePhrase(Enum message, string phrase)
        {
            // The enum member name is used as the message text or localization key.
            return await ResolvePhrase(message.ToString(), phrase);
        }

        /// <summary>
        /// Вернет строку со вставленным phrase
        /// </summary>
        public static async Task<string> ResolvePhrase(string message, string phrase)
        {
            // A null message or phrase returns the message unchanged, without localization.
            if (message == null || phrase == null)
            {
                return message;
            }
            if (Localization.IsLocalizableTableKey(message))
            {
                message = await Localization.GetLocalizedString(message);
            }
            if (Localization.IsLocalizableTableKey(phrase))
            {
                phrase = await Localization.GetLocalizedString(phrase);
            }
            return ConvertReservedName(message, phrase, PhraseReservedNames);
        }

        /// <summary>
        /// Пробует конвертировать s в сообщение с данными (plug-in и т.п.)
        /// </summary>
        /// <returns>Возвращает конвертированную строку, если s начинается, заканчивается или содержит, reservedNamePatterns или исходую строку</returns>
        public static string ConvertReservedName(string s, string value, string[] reservedNamePatterns)
        {
            if (s == null || s.Length == 0)
            {
                return "";
            }
            // Only the first pattern found is substituted, and Replace puts the same padded value
            // at every place that pattern occurs. With value "Job", "%pfailed" gives "Job failed",
            // "Loading%p" gives "Loading Job" and "a%pb" gives "a Job b". An exception on one
            // pattern is logged and the next pattern is tried.
            foreach (string reservedNamePattern in reservedNamePatterns)
            {
                try
                {
                    var contains = s.IndexOf(reservedNamePattern);
                    if (s.StartsWith(reservedNamePattern))
                    {
                        if (!s.Replace(reservedNamePattern, "").StartsWith(" "))
                        {
                            value += " ";
                        }
                        return s.Replace(reservedNamePattern, value);
                    }
                    if (s.EndsWith(reservedNamePattern))
                    {
                        if (!s[contains - 1].Equals(' '))
                        {
                            value = " " + value;
                        }
                        return s.Replace(reservedNamePattern, value);
                    }
                    if (s.Contains(reservedNamePattern))
                    {
                        if (!s[contains + reservedNamePattern.Length].Equals(' '))
                        {
                            value += " ";
                        }
                        if (!s[contains - 1].Equals(' '))
                        {
                            value = " " + value;
                        }
                        return s.Replace(reservedNamePattern, value);
                    }
                }
                catch (Exception e)
                {
                    MLogger.Error(e);
                }
            }
            return s;
        }
    }
}
