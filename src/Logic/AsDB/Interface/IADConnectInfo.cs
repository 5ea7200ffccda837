using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
	/// <summary>
	/// Interface of AD Connect Infomation.
	/// </summary>
	public interface IADConnectInfo : ICommand
	{
		/// <summary>
		/// Gets A/D Connect Setting Information.
		/// </summary>
		/// <param name="adConnectSetting">A/D Connect Setting Information(Out).</param>
		/// <returns>the returned value.</returns>
		int GetADConnectInfo(out ADConnectModel adConnectSetting);
	}
}
