// A library of the test plug-ins' own. The example host tests put it in MessageDefinitions\ alone,
// so a plug-in finds it only through the probing path that the task loader adds.
using System.IO;

namespace TestPluginDependency
{
    public static class TaskLog
    {
        public static void Append(string file, string text)
        {
            File.AppendAllText(file, text);
        }
    }
}
