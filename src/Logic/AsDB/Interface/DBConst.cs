using System;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
	#region Enumeration

	/// <summary>
	/// Local Device Type of Equipment
	/// (CH_CONNECT_INFO.EQUIPMENT_CATEGORY)
	/// </summary>
	public enum DBEquipmentType
	{
		/// <summary>
		/// 	Equipment resource Type (Folder)
		/// </summary>
		Folder = -1,

		/// <summary>
		/// Equipment resource Type (Recorder)
		/// </summary>
		Recorder = 0,

		/// <summary>
		/// Equipment resource Type (Camera)
		/// </summary>
		Camera = 1,

		/// <summary>
		/// Equipment resource Type (Encoder)
		/// </summary>
		Encoder = 2,

		/// <summary>
		/// Equipment resource Type (Decoder)
		/// </summary>
		Decoder = 3,

		/// <summary>
		/// Equipment resource Type (FMServer)
		/// </summary>
		FMServer = 4,

		/// <summary>
		/// Equipment resource Type (Network Microphone)
		/// </summary>
		NetworkMic = 5,

		/// <summary>
		/// Equipment resource Type (POS)
		/// </summary>
		POS = 6
	}

	/// <summary>
	/// AdminType
	/// </summary>
	public enum AdminType
	{
		/// <summary>
		/// Admin
		/// </summary>
		Admin = 1,

		/// <summary>
		/// Second Admin
		/// </summary>
		SecondAdmin = 2,

		/// <summary>
		/// General
		/// </summary>
		General = 0
	}

	/// <summary>
	/// The members have no explicit values, so they are 0, 1 and 2 in declaration order. Inserting
	/// or reordering members changes any stored or compared numbers.
	/// </summary>
	public enum ErrorMsgFlag
	{
		/// <summary>
		/// This member is 0, which is also default(ErrorMsgFlag), so an unset field reads as an
		/// authentication error.
		/// </summary>
		LDAP_AUTHENTICATION_ERROR,
		LDAP_SERVER_CONNECT_ERROR,
		LDAP_CONNECT_OK
	}

	#endregion
}
