/*
 * Handles user sign-in, password changes, auto logon and user lookups on top of one owned SqlUser
 * component. Every method follows the same order: check the arguments, write the inputs onto the
 * component's DataUserDataModel or UserSeq, run one component method through
 * SQLiteDBConnection.ExecTransCommand, then read Result or the returned data back from the
 * component. Because the model is shared, values from an earlier call stay on it unless a method
 * overwrites them, and interleaved calls on one instance would overwrite each other's inputs.
 * CheckLimitDateTime reduces the result to a bool, and GetUserCheckInfo reduces it to a sequence
 * number.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DBCommon;
using Lorvolin.Bus.Asx.FW.DBConnectionLib;
using Lorvolin.Bus.Asx.Logic.Account;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;


namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// ユーザ管理のビジネスロジック
    /// </summary>
    public class User : IUser
    {
        // <summary>
        // SqlUserDB作成
        // </summary>
        private SqlUser _sqlUser = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public User()
        {
            this._sqlUser = new SqlUser();
        }

        #region "IDisposable メンバ関係 "
        /// <summary>
        /// オブジェクトの破棄を行う
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) releases the component and nulls it. A second Dispose does nothing,
            // but any later lookup fails on the null field.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 内部リソースの解放を行う
        /// </summary>
        /// <param name="disposing">マネージリソース破棄フラグ</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._sqlUser != null)
                {
                    this._sqlUser.Dispose();
                    this._sqlUser = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// ユーザ認証
        /// ユーザーＩＤとパスワードで認証する
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <param name="password">パスワード</param>
        /// <param name="adminFlag">管理者フラグ</param>
        /// <param name="startMonitorStatus">起動後モニタ状態表示</param>
        /// <param name="startGroupSeq">起動前モニタ状態のとき、最終表示しているグループ</param>
        /// <param name="startSequenceSeq">起動前モニタ状態のとき、最終表示しているシーケンス</param>
        /// <returns>処理結果</returns>
        public int UserAuthentication(string userId, string password, out int adminFlag, out int startMonitorStatus, out int startGroupSeq, out int startSequenceSeq)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "User.UserAuthentication()");

            // The outputs start at 0, so a caller sees zeros whenever the result is not success.
            adminFlag = 0;
            startMonitorStatus = 0;
            startGroupSeq = 0;
            startSequenceSeq = 0;

            // This is only a starting value; every path below overwrites it.
            int ret = -9999;

            // Null or empty credentials throw instead of returning a code.
            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentException("パラメータuserIdに設定された値が無効です。");
            }

            if (string.IsNullOrEmpty(password))
            {
                throw new ArgumentException("パラメータpasswordに設定された値が無効です。");
            }

            // Any nonzero result from DBCommon.InputCheck yields 1 and skips the query. The
            // password does not go through this check.
            if (DBCommon.InputCheck(userId, 32, 1) != 0)
            {
                ret = 1;
            }
            else
            {
                // Both credentials are stored on the shared model and stay there after the call.
                this._sqlUser.DataUserDataModel.UserId = userId;
                this._sqlUser.DataUserDataModel.Password = password;

                //トランザクション実行
                SQLiteDBConnection.ExecTransCommand(this._sqlUser.UserAuthenticationExecTrans, 0, 1000);

                // The code comes from the component. The start-up monitor values and the admin
                // flag are copied out only on success.
                ret = this._sqlUser.Result;

                if (ret == DBReturnCode.SUCCESSFUL)
                {
                    startMonitorStatus = _sqlUser.DataUserDataModel.StartMonitorStatus;
                    startGroupSeq = _sqlUser.DataUserDataModel.StartMonitorGroup;
                    startSequenceSeq = _sqlUser.DataUserDataModel.StartMonitorSequence;
                    adminFlag = _sqlUser.DataUserDataModel.AdminFlag;
                }
            }

            return ret;
        }


        /// <summary>
        /// ユーザパスワードを変更する。
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <param name="oldPassword">変更前パスワード</param>
        /// <param name="newPassword">変更後パスワード</param>
        /// <returns>処理結果</returns>
        public int UpdatePassword(string userId, string oldPassword, string newPassword)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "User.UpdatePassword()");

            // All three strings must be non-empty. A blank value throws ArgumentException before
            // anything reaches the model.
            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentException("パラメータuserIdに設定された値が無効です。");
            }

            if (string.IsNullOrEmpty(oldPassword))
            {
                throw new ArgumentException("パラメータoldPasswordに設定された値が無効です。");
            }

            if (string.IsNullOrEmpty(newPassword))
            {
                throw new ArgumentException("パラメータnewPasswordに設定された値が無効です。");
            }

            // Both passwords travel on the shared model. The result is the code the component
            // sets, returned unchanged.
            this._sqlUser.DataUserDataModel.UserId = userId;
            this._sqlUser.DataUserDataModel.OldPassword = oldPassword;
            this._sqlUser.DataUserDataModel.NewPassword = newPassword;

            //トランザクション実行
            SQLiteDBConnection.ExecTransCommand(this._sqlUser.UpdatePasswordExecTrans, 0, 1000);

            return this._sqlUser.Result;
        }


        /// <summary>
        /// 自動ログオン情報取得
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <param name="adminFlag">管理者フラグ</param>
        /// <param name="startMonitorStatus">起動後モニタ状態</param>
        /// <param name="startGroupSeq">起動前モニタ状態のとき、最終表示しているグループ</param>
        /// <param name="startSequenceSeq">起動前モニタ状態のとき、最終表示しているシーケンス</param>
        /// <returns>処理結果</returns>
        public int GetAutoLogOnUserInfo(out string userId, out int adminFlag, out int startMonitorStatus, out int startGroupSeq, out int startSequenceSeq)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "User.GetAutoLogOnUserInfo()");

            userId = "";
            startMonitorStatus = 0;
            startGroupSeq = 0;
            startSequenceSeq = 0;
            adminFlag = 0;

            // Clears any id left on the shared model by an earlier call before the lookup runs.
            this._sqlUser.DataUserDataModel.UserId = "";

            //トランザクション実行
            SQLiteDBConnection.ExecTransCommand(this._sqlUser.GetAutoLogOnUserInfo, 0, 1000);

            int ret = this._sqlUser.Result;

            // On any other code, every output keeps its default: an empty id and zeros.
            if (ret == DBReturnCode.SUCCESSFUL)
            {
                startMonitorStatus = _sqlUser.DataUserDataModel.StartMonitorStatus;
                startGroupSeq = _sqlUser.DataUserDataModel.StartMonitorGroup;
                startSequenceSeq = _sqlUser.DataUserDataModel.StartMonitorSequence;
                userId = _sqlUser.DataUserDataModel.UserId;
                adminFlag = _sqlUser.DataUserDataModel.AdminFlag;
            }

            return ret;
        }


        /// <summary>
        /// ユーザ有効期限取得
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <returns>true：有効期限内　false：有効期限切れ</returns>
        public bool CheckLimitDateTime(string userId)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "User.CheckLimitDateTime()");

            bool ret = false;


            // A null or empty id throws before the model's UserId is changed.
            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentException("パラメータuserIdに設定された値が無効です。");
            }

            this._sqlUser.DataUserDataModel.UserId = userId;

            //トランザクション実行
            SQLiteDBConnection.ExecTransCommand(this._sqlUser.CheckEnablePassExecTrans, 0, 1000);

            // Any code other than success gives false; the specific code is not passed on.
            if (this._sqlUser.Result == DBReturnCode.SUCCESSFUL)
            {
                ret = true;
            }

            return ret;
        }


        /// <summary>
        /// 全てのユーザー情報を取得する。
        /// </summary>
        /// <param name="userList">全ユーザー情報</param>
        /// <returns>処理結果0 正常　0以外 異常</returns>
        public int GetAllUserInfo(out List<UserDataModel> userList)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "User.GetAllUserInfo()");

            //トランザクション実行
            SQLiteDBConnection.ExecTransCommand(this._sqlUser.GetAllUserInfo, 0, 1000);

            // The caller receives the component's own list object, not a copy.
            userList = this._sqlUser.UserList;

            // Starts at 1 so that an empty list reports 1; any row turns the result into success.
            int ret = 1;

            if (userList.Count > 0)
            {
                ret = DBReturnCode.SUCCESSFUL;
            }

            return ret;

        }


        /// <summary>
        /// ユーザー情報を取得する。
        /// </summary>
        /// <param name="userSeq">ユーザーSEQ</param>
        /// <param name="user">ユーザー情報</param>
        /// <returns>処理結果0 正常　0以外 異常</returns>
        public int GetUserInfo(int userSeq, out UserDataModel user)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "User.GetUserInfo()");

            // Set before the transaction so that the component's GetUserInfo reads this sequence
            // number.
            this._sqlUser.UserSeq = userSeq;

            //トランザクション実行
            SQLiteDBConnection.ExecTransCommand(this._sqlUser.GetUserInfo, 0, 1000);

            user = this._sqlUser.User;

            // A null user means nothing was loaded and gives 1.
            return user != null ? DBReturnCode.SUCCESSFUL : 1;
        }

        /// <summary>
        /// 指定したユーザーのユーザーSEQ情報を取得する。
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <returns>ユーザーSEQ</returns>
        public int GetUserCheckInfo(string userId)
        {
            APLog.Print(APLog.LogType.AsDBLogic, APLog.LogLevel.Trace, "User.GetUserCheckInfo()");

            // Zero is returned when the lookup fails, so 0 doubles as "not found". Unlike the
            // other methods, this one writes userId to the model without a null or empty check.
            int userSeq = 0;
            _sqlUser.DataUserDataModel.UserId = userId;
            
            //トランザクション実行
            SQLiteDBConnection.ExecTransCommand(this._sqlUser.GetUserCheckInfo, 0, 1000);


            // The sequence number is read from the shared model only on success, so a value left
            // from an earlier call is not returned after a failed lookup.
            if (_sqlUser.Result == DBReturnCode.SUCCESSFUL)
            {
                userSeq = this._sqlUser.DataUserDataModel.UserSeq;
            }

            return userSeq;
        }


    }
}
