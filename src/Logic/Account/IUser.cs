/*
 * Declares the user operations as an ICommand, so an implementation is also IDisposable and is
 * released by Dispose. The int-returning members hand their data back through out parameters; the
 * int is the method's result. CheckLimitDateTime returns a bool instead.
 */
using System.Collections.Generic;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.Account
{
    /// <summary>
    /// Interface of User.
    /// </summary>
    public interface IUser : ICommand
    {
        int UserAuthentication(string userId, string password, out int adminFlag, out int startMonitorStatus, out int startGroupSeq, out int startSequenceSeq);

        int UpdatePassword(string userId, string oldPassword, string newPassword);

        int GetAutoLogOnUserInfo(out string userId, out int adminFlag, out int startMonitorStatus, out int startGroupSeq, out int startSequenceSeq);

        bool CheckLimitDateTime(string userId);

        int GetAllUserInfo(out List<UserDataModel> userList);

        int GetUserInfo(int userSeq, out UserDataModel user);

        int GetUserCheckInfo(string userId);
    }
}
