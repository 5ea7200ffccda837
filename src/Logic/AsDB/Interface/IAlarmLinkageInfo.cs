using System.Collections.ObjectModel;

using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
	/// <summary>
	/// Interface of Alarm Linkage Infomation.
	/// </summary>
	public interface IAlarmLinkageInfo : ICommand
	{
		/// <summary>
		/// Gets selected Alarm Linkage Infomation List.
		/// </summary>
		/// <param name="alInfoData">Alarm Linkage Infomation(Out).</param>
		/// <returns>the returned value.</returns>
		int GetAlarmLinkageList(out Collection<AlarmLinkageModel> alInfoData);
	}
}
