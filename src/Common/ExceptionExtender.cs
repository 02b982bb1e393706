using System;
using System.Collections.Generic;
using System.Text;

namespace MessageManagerDataSource.Common
{
    public static class ExceptionExtender
    {
        /// <summary>
        /// Adds only the innermost exception's message; the outer messages are not recorded.
        /// </summary>
        public static void ReadAllExceptions(List<string> exceptions, Exception ex)
        {
            if (ex.InnerException != null)
            {
                ExceptionExtender.ReadAllExceptions(exceptions, ex.InnerException);
            }
            else
                exceptions.Add(ex.Message);
        }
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
