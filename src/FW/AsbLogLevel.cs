using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin
{
    /// <summary>Log levels of the AsB layer, cast to APLog.LogLevel.</summary>
    public enum AsbLogLevel
    {
        LOG_PROBE = APLog.LogLevel.Trace
    }
}
