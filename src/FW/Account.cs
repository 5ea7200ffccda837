using System.Collections.Generic;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.AsDB;

namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>State of a command handed out by the PermissionController.</summary>
    public enum CommandStatus
    {
        Normal
    }

    /// <summary>A command handed out by name, with its state.</summary>
    public class CommandInfo
    {
        public ICommand Command { get; set; }

        public CommandStatus CommandStatus { get; set; }
    }
}

namespace Lorvolin.Bus.Asx.FW.Account
{
    /// <summary>
    /// Hands out the commands a caller queries by name.
    /// </summary>
    public class PermissionController
    {
        private static readonly PermissionController _instance = new PermissionController();

        private delegate ICommand CommandFactory();

        private readonly Dictionary<string, CommandFactory> _commands = new Dictionary<string, CommandFactory>
        {
            { "CameraInfo", () => new Camera() },
        };

        public static PermissionController Instance
        {
            get { return _instance; }
        }

        /// <summary>A new command of that name; null when there is none.</summary>
        public void QueryCommand(string commandName, object parameter, out CommandInfo commandInfo)
        {
            CommandFactory factory;
            commandInfo = _commands.TryGetValue(commandName, out factory)
                ? new CommandInfo { Command = factory(), CommandStatus = CommandStatus.Normal }
                : null;
        }
    }
}

namespace Lorvolin.Bus.Asx.FW.CgiLib
{
    /// <summary>HTTP connection settings of a device.</summary>
    public class HttpConnection
    {
        /// <summary>How a device authenticates, as the AUTHENTICATION column holds it.</summary>
        public enum AuthenticationType
        {
        }
    }
}
