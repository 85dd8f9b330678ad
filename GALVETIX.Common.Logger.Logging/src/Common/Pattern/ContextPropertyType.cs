/*
 * Names which piece of logging context a pattern token stands for.
 */
namespace GALVETIX.Common.Logger.Logging.Common.Pattern
{
    internal enum ContextPropertyType
    {
        ApplicationName,
        SystemName,
        UserName,
        ThreadName,
        ThreadPriority,
        Property
    }    
}
