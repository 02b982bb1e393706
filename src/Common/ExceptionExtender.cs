/*
 * Gathers the messages of an exception chain into a list, and joins a list of strings into one
 * text with one item per line.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace MessageManagerDataSource.Common
{
    public static class ExceptionExtender
    {
        /// <summary>
        /// Adds the message of the exception and of each inner exception, outermost first.
        /// </summary>
        public static void ReadAllExceptions(List<string> exceptions, Exception ex)
        {
            exceptions.Add(ex.Message);
            // The recursion stops at the first missing inner exception, so a chain of three
            // exceptions adds three messages.
            if (ex.InnerException != null)
            {
                ExceptionExtender.ReadAllExceptions(exceptions, ex.InnerException);
            }
        }
        /// <summary>
        /// Every item gets a line terminator, so the result ends with one. An empty list gives an
        /// empty string.
        /// </summary>
        public static string FormatAsString(this List<string> list)
        {
            StringBuilder strbldr = new StringBuilder();
            foreach (string item in list)
            {
                strbldr.AppendLine(item);
            }
            return strbldr.ToString();
        }
    }

}
