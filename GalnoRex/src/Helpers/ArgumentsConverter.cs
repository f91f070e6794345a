/*
 * Translates installer command lines between two syntaxes: slash-prefixed switches such as
 * /CompanyName=value and uppercase properties such as COMPANYNAME="value". Each direction reads
 * the same eight parameters with one of two private extractors and pastes them into a fixed
 * template of the other syntax. Both extractors take the first case-sensitive match of the token,
 * drop everything up to it, trim, and cut at the next double quote, or at the next space for
 * numeric values. An absent parameter yields an empty string, so the output still carries that key
 * with an empty value.
 */
using GalnoRex.Model.Local;
using GalnoRex.Helpers;
using System;
using System.Collections.Generic;

namespace GalnoRex.Helpers
{
    public class ArgumentsConverter
    {
        /// <summary>
        /// Example: in /S "/CompanyName=Acme Ltd" /lang=1033 /D=C:\Apps\X the text lookup of
        /// CompanyName returns Acme Ltd, and the numeric lookup of lang stops at the space and
        /// returns 1033. D has no closing quote after it, so the whole rest, C:\Apps\X, comes back.
        /// </summary>
        private static string ExtractNsisParam(string Src, string ParamName, bool IsNumber = false)
        {
            string ParamToken = "/" + ParamName + "=";
            int pos = Src.IndexOf(ParamToken);
            if (pos >= 0)
            {
                string Result = Src.Remove(0, pos + ParamToken.Length);
                Result = Result.Trim();
                char LastParamChar = '"';
                if (IsNumber)
                {
                    LastParamChar = ' ';
                }
                int pos2 = Result.IndexOf(LastParamChar);
                if (pos2 < 0)
                    return Result;
                else
                    return Result.Remove(pos2);
            }
            else
                return "";
        }

        /// <summary>
        /// Same cutting rules, but for text values the token includes the opening quote, so
        /// COMPANYNAME="Acme Ltd" gives Acme Ltd, while LANG=1033 is matched without a quote.
        /// </summary>
        private static string ExtractMSIParam(string Src, string ParamName, bool IsNumber = false)
        {
            string ParamToken = ParamName + "=";
            if (!IsNumber)
            {
                ParamToken += "\"";

            }
            int pos = Src.IndexOf(ParamToken);
            if (pos >= 0)
            {
                string Result = Src.Remove(0, pos + ParamToken.Length);
                Result = Result.Trim();
                char LastParamChar = '"';
                if (IsNumber)
                {
                    LastParamChar = ' ';
                }
                int pos2 = Result.IndexOf(LastParamChar);
                if (pos2 < 0)
                    return Result;
                else
                    return Result.Remove(pos2);
            }
            else
                return "";
        }

        public static string ConvertInstallCmdNsis2Msi(string NsisInstallCmd)
        {
            string StartMenuGroup = ExtractNsisParam(NsisInstallCmd, "StartMenuGroup", false);
            string LANG = ExtractNsisParam(NsisInstallCmd, "lang", true);
            string CompanyName = ExtractNsisParam(NsisInstallCmd, "CompanyName", false);
            string ProductName = ExtractNsisParam(NsisInstallCmd, "ProductName", false);
            string Version = ExtractNsisParam(NsisInstallCmd, "Version", false);
            string EXEName = ExtractNsisParam(NsisInstallCmd, "EXEName", false);
            string DealerID = ExtractNsisParam(NsisInstallCmd, "DealerID", false);
            string INSTALLPATH = ExtractNsisParam(NsisInstallCmd, "D", false);
            // INSTALLPATH is taken from the /D switch and LANG stays unquoted. DealerID appears
            // twice: once as a property and once after the colon in TRANSFORMS.
            string Res = "STARTMENUGROUP=\"" + StartMenuGroup + "\" LANG=" + LANG + " COMPANYNAME=\"" + CompanyName + "\" PRODUCTNAME=\"" +
                    ProductName + "\" VERSION=\"" + Version + "\" EXENAME=\"" + EXEName + "\" DealerID=\"" + DealerID + "\" INSTALLPATH=\"" + INSTALLPATH + "\" /quiet MSINEWINSTANCE=1 TRANSFORMS=\":" + DealerID + "\" REINSTALLMODE=maus";

            return Res;
        }

        public static string ConvertInstallCmdMsi2Nsis(string NsisInstallCmd)
        {
            // The argument is parsed as the property form; all keys are uppercase except DealerID,
            // matching what ConvertInstallCmdNsis2Msi writes.
            string StartMenuGroup = ExtractMSIParam(NsisInstallCmd, "STARTMENUGROUP", false);
            string LANG = ExtractMSIParam(NsisInstallCmd, "LANG", true);
            string CompanyName = ExtractMSIParam(NsisInstallCmd, "COMPANYNAME", false);
            string ProductName = ExtractMSIParam(NsisInstallCmd, "PRODUCTNAME", false);
            string Version = ExtractMSIParam(NsisInstallCmd, "VERSION", false);
            string EXEName = ExtractMSIParam(NsisInstallCmd, "EXENAME", false);
            string DealerID = ExtractMSIParam(NsisInstallCmd, "DealerID", false);
            string INSTALLPATH = ExtractMSIParam(NsisInstallCmd, "INSTALLPATH", false);
            // /D= is written last and unquoted, and ExtractNsisParam reads it back as everything
            // to the end of the string, so a path with spaces survives. The uninstaller folder is
            // built from the same install path.
            string Res = "/NCRC /S \"/StartMenuGroup=" + StartMenuGroup + "\" \"/UnKey=Remote\" \"/UnDir=" + INSTALLPATH +
                    "\\Uninstallers\\Remote\" /lang=" + LANG + " \"/CompanyName=" + CompanyName + "\" \"/ProductName=" + ProductName + "\" \"/Version=" + Version + "\" \"/EXEName=" + EXEName + "\" \"/DealerID=" + DealerID + "\" /D=" + INSTALLPATH;

            return Res;

        }
    }

}
