using ObmeMex.Controller;
using Newtonsoft.Json;
using System;
using System.Text.RegularExpressions;
using ObmeMex.Utils;

namespace ObmeMex.Model
{
    /// <summary>
    /// Базовый класс для запроса
    /// </summary>
    public abstract class Request
    {
        /// <summary>
        /// Anchored with \A and \Z and matched with IgnoreCase, so upper-case addresses pass. There
        /// is no length limit and no quoted local part is allowed.
        /// </summary>
        private static readonly String REGEXP_EMAIL_VALIDATOR = @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";

        //Название приложения
        public String AppName { get; set; }

        //Версия приложения
        public String AppVersion { get; set; }

        //Номер сборки приложения
        public String Revision { get; set; }

        //Код дистрибутива
        public String DistribId { get; set; }

        //Почта для ответа
        public String Email { get; set; }

        //Тип запроса
        public RequestType Type { get; set; }

        //Номер пользователя
        public Int32 LicId { get; set; }

        //------------------Email----------------

        public bool IsValidEmail()
        {
            // Order matters: the null/empty check comes first, and addresses in the company domain
            // are rejected before the pattern is tried.
            if (this.Email == null || this.Email.Length == 0)
            {
                return false;
            }
            else if (IsTelberaDomain())
            {
                //В сообщениях с адреса компании использовать только личную почту
                return false;
            }
            else
            {
                return (Regex.IsMatch(this.Email, REGEXP_EMAIL_VALIDATOR, RegexOptions.IgnoreCase));
            }
        }
        public bool IsTelberaDomain()
        {
            // Compares lower-cased input with ToLower, so the result depends on the current
            // culture's lower-casing.
            return this.Email != null && this.Email.ToLower().EndsWith("@vendor.example");
        }
    }
}
