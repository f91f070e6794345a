/*
 * Log severity levels and log output targets used by MLogger calls.
 */
using UnityEngine;

namespace Assets.Scripts.Controller.Common
{
    public enum LogLevels
    {
        Info,
        Warning,
        Error
    }
    public enum LogMethods
    {
        Unity,
        File
    }
}
