/*
 * Declares a class with no members or behaviour.
 */
namespace MessageManagerDataSource
{
    public class SystemMonitorService
    {
    }
}
