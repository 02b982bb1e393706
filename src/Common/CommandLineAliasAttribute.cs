/*
 * Attribute for properties that holds one alias string. The constructor sets it once and Alias
 * reads it back. The field starts as an empty string.
 */
using System;

namespace MessageManagerDataSource.Common
{
    /// <summary>
    /// Summary description for CommandLineAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CommandLineAliasAttribute : System.Attribute
    {
        public string Alias
        {
            get
            {
                return m_Alias;
            }
        }
        /// <summary>
        /// Stays an empty string only until the constructor runs, since the only constructor always
        /// assigns it.
        /// </summary>
        protected string m_Alias = "";

        public CommandLineAliasAttribute(string alias)
        {
            m_Alias = alias;
        }
    }
}
