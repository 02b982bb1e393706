/*
 * Outcome of a script run: success and RetryFailure flags, a message and a stack trace.
 */
using System;

namespace MessageManagerDataSource.Common.Domain
{
    public class ScriptResult
    {
        public Boolean Success { get; set; }
        public Boolean RetryFailure { get; set; }
        public String ResultMessage { get; set; }
        public String StackTrace { get; set; }
    }
}
