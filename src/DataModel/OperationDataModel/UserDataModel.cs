namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A user, with the values a log-on or a password change passes.</summary>
    public class UserDataModel
    {
        public int UserSeq { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        /// <summary>AdminType's values.</summary>
        public int AdminFlag { get; set; }
        public int StartMonitorStatus { get; set; }
        public int StartMonitorGroup { get; set; }
        public int StartMonitorSequence { get; set; }
    }
}
