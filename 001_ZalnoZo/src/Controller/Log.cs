/*
 * Builds a single log record. Each constructor puts the severity tag from getErrorType at the
 * start of the message, then adds optional parts such as an interactive-message-box marker, a
 * method name, a description, parameters read by reflection or exception details, and stamps the
 * date and time of creation. LoggingHandler uses LogDate to name the daily log file, writes
 * LogTime in front of each line, and lets entries whose LogType is FATALError pass its level
 * filter.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace ZalnoZo.Controller
{
    using static ZalnoZo.Data.Globals;
    using ZalnoZo.Helpers;

    /// <summary>
    /// Eine Klasse zur Generierung von Fehlerprotokollen für die Lib ControllerLog.LoggingHandler
    /// </summary>
    public class Log
    {
        #region Eigenschaften

        /// <summary>
        /// Holds the whole composed text, including the severity tag, and is written after LogTime
        /// by LoggingHandler.
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// Uses a 12-hour clock with the invariant AM/PM designator, for example "03:07:09.045 PM".
        /// </summary>
        public string LogTime { get; set; }
        /// <summary>
        /// Formatted as yyyy-MM-dd and used as the prefix of the file name, so an entry goes to the
        /// file of the day it was created, not the day it was flushed.
        /// </summary>
        public string LogDate { get; set; }
        public TypeMessageBox LogType { get; set; }
        #endregion
        //Logging: Datum Methode Beschreibung Meldung

        /// <summary>
        /// Einfacher Log-Konstruktor
        /// Erwartet:
        /// Message
        /// </summary>
        /// <param name="message">Der anzuzeigende Meldungstext</param>
        public Log(string message, TypeMessageBox infotype)
        {
            string finalMessage = getErrorType(infotype);

            // Example: Info with message "Start" gives "[INFO]: Start".
            finalMessage = finalMessage + " " + message;

            this.Message = finalMessage;
            this.LogDate = DateTime.Now.ToString("yyyy-MM-dd");
            this.LogTime = DateTime.Now.ToString("hh:mm:ss.fff tt", CultureInfo.InvariantCulture);
            LogType = infotype;
        }

        /// <summary>
        /// Überladung um mitzuteilen ob es sich um eine Message-Box handelt
        /// </summary>
        public Log(string message, TypeMessageBox infotype, bool isMessageBox)
        {
            string finalMessage = getErrorType(infotype);

            if (isMessageBox)
            {
                // The marker follows the tag directly, so Warnung with "Text" gives "[WARNUNG]: ||
                // [Interactive-Messagebox] ||  Text", with two spaces before the text.
                finalMessage += " || [Interactive-Messagebox] || ";
            }

            finalMessage = finalMessage + " " + message;

            this.Message = finalMessage;
            this.LogDate = DateTime.Now.ToString("yyyy-MM-dd");
            this.LogTime = DateTime.Now.ToString("hh:mm:ss.fff tt", CultureInfo.InvariantCulture);
            LogType = infotype;
        }

        /// <summary>
        /// Log-Konstruktor mit Methodenangabe 
        /// Erwartet:
        /// Message
        /// MethodName
        /// </summary>
        /// <param name="message">Der anzuzeigende Meldungstext</param>
        /// <param name="currentMethodName">Der Methodenname</param>
        public Log(string message, string currentMethodName, TypeMessageBox infotype)
        {
            string finalMessage = getErrorType(infotype);

            // No space is put between the tag and the method part: Info, method "Load" and message
            // "ok" give "[INFO]:Methode: Load ||  ok".
            finalMessage = finalMessage + "Methode: " + currentMethodName + " || ";
            finalMessage = finalMessage + " " + message;

            this.Message = finalMessage;
            this.LogDate = DateTime.Now.ToString("yyyy-MM-dd");
            this.LogTime = DateTime.Now.ToString("hh:mm:ss.fff tt", CultureInfo.InvariantCulture);
            LogType = infotype;
        }

        /// <summary>
        /// Überladung um mitzuteilen ob es sich um eine Message-Box handelt
        /// </summary>
        public Log(string message, string currentMethodName, TypeMessageBox infotype, bool isMessageBox)
        {
            string finalMessage = getErrorType(infotype);

            if (isMessageBox)
            {
                finalMessage += " || [Interactive-Messagebox] || ";
            }

            finalMessage = finalMessage + "Methode: " + currentMethodName + " || ";
            finalMessage = finalMessage + " " + message;

            this.Message = finalMessage;
            this.LogDate = DateTime.Now.ToString("yyyy-MM-dd");
            this.LogTime = DateTime.Now.ToString("hh:mm:ss.fff tt", CultureInfo.InvariantCulture);
            LogType = infotype;
        }

        /// <summary>
        /// LogKonstruktor mit Methodenangabe und Methodenbeschreibung
        /// Erwartet:
        /// Message
        /// MethodName
        /// Beschreibung
        /// </summary>
        /// <param name="message">Der anzuzeigende Meldungstext</param>
        /// <param name="currentMethodName">Der Methodenname</param>
        /// <param name="beschreibung">Die Methodenbeschreibung</param>
        public Log(string message, string currentMethodName, string beschreibung, TypeMessageBox infotype)
        {
            string finalMessage = getErrorType(infotype);

            finalMessage = finalMessage + "Methode: " + currentMethodName + " || ";
            // The description follows the method separator, and the message is added after a
            // single space.
            finalMessage = finalMessage + "Beschreibung: " + beschreibung;
            finalMessage = finalMessage + " " + message;

            this.Message = finalMessage;
            this.LogDate = DateTime.Now.ToString("yyyy-MM-dd");
            this.LogTime = DateTime.Now.ToString("hh:mm:ss.fff tt", CultureInfo.InvariantCulture);
            LogType = infotype;
        }

        /// <summary>
        /// Log-Konstruktor für Reflektion.
        /// </summary>
        public Log(string message, MethodBase method, TypeMessageBox infotype, params object[] values)
        {
            string finalMessage = getErrorType(infotype);
            // The text from GlobalHelpers.ParamsToString for the method and its values comes
            // straight after the tag, and the message follows after "|| ".
            finalMessage += GlobalHelpers.ParamsToString(method, values);
            finalMessage += "|| " + message;

            this.Message = finalMessage;
            this.LogDate = DateTime.Now.ToString("yyyy-MM-dd");
            this.LogTime = DateTime.Now.ToString("hh:mm:ss.fff tt", CultureInfo.InvariantCulture);
            LogType = infotype;
        }

        /// <summary>
        /// LogKonstruktor mit Exception
        /// Erwartet:
        /// Message
        /// Exception
        /// Stacktrace
        /// </summary>
        /// <param name="message">Der anzuzeigende Meldungstext</param>
        /// <param name="e">Eine ausgelöste Exceptions</param>
        /// <param name="stacktrace">Der Exception-Stacktrace</param>
        public Log(Exception e, string stacktrace, string message, TypeMessageBox infotype, bool isMessageBox)
        {
            string finalMessage = getErrorType(infotype);
            if (isMessageBox)
            {
                finalMessage += " || [Interactive-Messagebox] || ";
            }
            finalMessage = finalMessage + "Exception: " + e.GetType().ToString();
            // TargetSite is the method that threw; if it is null, the concatenation adds nothing
            // after "Auslöser: ".
            finalMessage = finalMessage + " || " + "Auslöser: " + e.TargetSite;

            // The type is compared exactly, so only an exception of exactly CumstomEmptyException
            // adds its CustomMessage, and a derived type does not.
            if (e.GetType().Equals(typeof(ZalnoZo.Helpers.Datatypes.CumstomEmptyException)))
            {
                var tmp = e as ZalnoZo.Helpers.Datatypes.CumstomEmptyException;
                finalMessage = finalMessage + "Custom-Message: " + tmp.CustomMessage;
            }

            finalMessage = finalMessage + "Message: " + e.Message;
            finalMessage = finalMessage + "Stacktrace: " + stacktrace;
            finalMessage = finalMessage + " " + message;

            this.Message = finalMessage;
            this.LogDate = DateTime.Now.ToString("yyyy-MM-dd");
            this.LogTime = DateTime.Now.ToString("hh:mm:ss.fff tt", CultureInfo.InvariantCulture);
            LogType = infotype;
        }

        /// <summary>
        /// Maps the severity to the tag that starts every message; a value that is not listed gives
        /// an empty string, so the message then starts directly with the next part.
        /// </summary>
        private string getErrorType(TypeMessageBox infotype)
        {
            switch (infotype)
            {
                case TypeMessageBox.Info:
                    return "[INFO]:";
                case TypeMessageBox.Warnung:
                    return "[WARNUNG]:";
                case TypeMessageBox.Error:
                    return "[FEHLER]:";
                case TypeMessageBox.FATALError:
                    return "[FATALER-FEHLER]:";
                case TypeMessageBox.Tele:
                    return "[TELEGRAMM]:";
                default:
                    return "";
            }
        }
    }
}
