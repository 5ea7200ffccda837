using System;

namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>A command that a caller queries by name and disposes when done.</summary>
    public interface ICommand : IDisposable
    {
    }
}

namespace Lorvolin.Bus.Asx.FW.DBCommon
{
    /// <summary>Results of the database jobs.</summary>
    public static class DBReturnCode
    {
        public const int SUCCESSFUL = 0;
    }
}
