/*
 * Exposes settings from the appSettings section of the application config as typed static
 * properties, and each property falls back to a built-in default when its key is missing or empty.
 * Each property reads its key once, on first access, and caches the result in a backing field, so
 * later reads ignore any change to the setting. Three ReadValue overloads, chosen by the type of
 * the default, do the lookup and parsing.
 */
using System;
using System.Configuration;

namespace MessageManagerDataSource
{
    public static class Configuration
    {
        #region private variables

        /// <summary>
        /// Each backing field stays null until its property is first read. After that a non-null
        /// value marks the setting as loaded, and the property returns it without consulting
        /// AppSettings again.
        /// </summary>
        private static string _TerminationChar = null;
        private static int? _SendKeepAliveInSeconds = null;
        private static int? _OutgoingMessagePortNumber = null;
        private static int? _IncomingMessagePortNumber = null;

        private static int? _BufferSizeInK = null;
        private static string _AilMsMqEndpoint = null;
        private static string _ApplicationRootFolder = null;
        private static bool? _ShadowMode = null;
        private static bool? _JsonMessageReceiver = null;

        #endregion

        #region properties

        public static string TerminationChar
        {
            get
            {
                if (_TerminationChar != null)
                    return _TerminationChar;

                // The setting is kept as a string, and its default is the one-character text "4".
                _TerminationChar = ReadValue("TerminationChar", "4");
                return _TerminationChar;
            }
        }

        /// <summary>
        /// App.Config parameter...
        /// </summary>
        public static int SendKeepAliveInSeconds
        {
            get
            {
                // After the first load the cached int? always holds a value, because ReadValue
                // returns a plain int, so the cast back cannot fail.
                if (_SendKeepAliveInSeconds != null)
                    return (int)_SendKeepAliveInSeconds;

                _SendKeepAliveInSeconds = ReadValue("SendKeepAliveInSeconds", 10);
                return (int)_SendKeepAliveInSeconds;
            }
        }

        /// <summary>
        /// App.Config parameter...
        /// </summary>
        public static int OutgoingMessagePortNumber
        {
            get
            {
                if (_OutgoingMessagePortNumber != null)
                    return (int)_OutgoingMessagePortNumber;

                _OutgoingMessagePortNumber = ReadValue("OutgoingMessagePortNumber", 3001);
                return (int)_OutgoingMessagePortNumber;
            }
        }

        /// <summary>
        /// App.Config parameter...
        /// </summary>
        public static int IncomingMessagePortNumber
        {
            get
            {
                if (_IncomingMessagePortNumber != null)
                    return (int)_IncomingMessagePortNumber;

                // The default of 3000 differs from the outgoing default of 3001, so the two ports
                // stay distinct unless the config sets them equal.
                _IncomingMessagePortNumber = ReadValue("IncomingMessagePortNumber", 3000);
                return (int)_IncomingMessagePortNumber;
            }
        }

        /// <summary>
        /// App.Config parameter...
        /// </summary>
        public static int BufferSizeInK
        {
            get
            {
                if (_BufferSizeInK != null)
                    return (int)_BufferSizeInK;

                _BufferSizeInK = ReadValue("BufferSizeInK", 512);
                return (int)_BufferSizeInK;
            }
        }

        /// <summary>
        /// App.Config parameter...
        /// </summary>
        public static string AilMsMqEndpoint
        {
            get
            {
                // This check uses IsNullOrEmpty rather than a null test. Even so, a second lookup
                // does not happen in practice, because ReadValue substitutes the default for an
                // empty setting and so never returns empty here.
                if (!string.IsNullOrEmpty(_AilMsMqEndpoint))
                    return _AilMsMqEndpoint;

                _AilMsMqEndpoint = ReadValue("AilMsMqEndpoint", @"DIRECT=OS:.\PRIVATE$\MessageManager");
                return _AilMsMqEndpoint;
            }
        }

        /// <summary>
        /// App.Config parameter...
        /// </summary>
        public static string ApplicationRootFolder
        {
            get
            {
                if (!string.IsNullOrEmpty(_ApplicationRootFolder))
                    return _ApplicationRootFolder;

                // Without a configured value this falls back to the AppDomain base directory, the
                // folder the application was loaded from.
                _ApplicationRootFolder = ReadValue("ApplicationRootFolder", AppDomain.CurrentDomain.BaseDirectory);
				return _ApplicationRootFolder;
            }
        }

        /// <summary>
        /// App.Config parameter...
        /// </summary>
        public static bool ShadowMode
        {
            get
            {
                if (_ShadowMode != null)
                    return (bool)_ShadowMode;

                _ShadowMode = ReadValue("ShadowMode", false);
                return (bool)_ShadowMode;
            }
        }

        public static bool JsonMessageReceiver
        {
            get
            {
                if (_JsonMessageReceiver != null)
                    return (bool)_JsonMessageReceiver;

                _JsonMessageReceiver = ReadValue("JsonMessageReceiver", true);  // default to Json Receive
                return (bool)_JsonMessageReceiver;
            }
        }

		#endregion

		#region private methods

		/// <summary>
		/// An absent or empty key yields the default. Any other text goes to bool.Parse, which
		/// accepts only "true" or "false" in any letter case and throws FormatException for values
		/// such as "yes" or "1". The exception escapes before the caller assigns its cache field,
		/// so every later read retries and throws again.
		/// </summary>
		private static bool ReadValue(string paramName, bool defaultValue)
        {
            if (string.IsNullOrEmpty(ConfigurationManager.AppSettings[paramName]))
                return defaultValue;
            
            return bool.Parse(ConfigurationManager.AppSettings[paramName]);
        }

        /// <summary>
        /// The raw text is returned unchanged; only null or empty falls back, so a value made of
        /// spaces is kept as is.
        /// </summary>
        private static string ReadValue(string paramName, string defaultValue)
        {
            if (string.IsNullOrEmpty(ConfigurationManager.AppSettings[paramName]))
                return defaultValue;

            return ConfigurationManager.AppSettings[paramName];
        }

        /// <summary>
        /// int.Parse throws FormatException on text such as "3000a" and OverflowException beyond
        /// the Int32 range. The caller's cache stays null in that case, so the same error repeats
        /// on every access.
        /// </summary>
        private static int ReadValue(string paramName, int defaultValue)
        {
            if (string.IsNullOrEmpty(ConfigurationManager.AppSettings[paramName]))
                return defaultValue;
            
            return int.Parse(ConfigurationManager.AppSettings[paramName]);
        }

        #endregion
    }
}
