/*
 * Attribute for properties that records a switch name and a description. Both are set only by the
 * constructor and can only be read afterwards. Each starts as an empty string until then.
 */
using System;
namespace MessageManagerDataSource.Common
{
    /// <summary>
    /// Summary description for CommandLineSwitch.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CommandLineSwitchAttribute : System.Attribute
    {
        private string m_name = "";
        private string m_description = "";

        public string Name
        {
            get
            {
                return m_name;
            }
        }

        public string Description
        {
            get
            {
                return m_description;
            }
        }

        /// <summary>
        /// Both arguments are stored exactly as given, null included, with no check.
        /// </summary>
        public CommandLineSwitchAttribute(string name, string description)
        {
            m_name = name;
            m_description = description;
        }
    }
}
