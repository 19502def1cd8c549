/*
 * Reads the ConnectString app setting once, into a static field that DBComm connects with.
 */
using System.Configuration;

namespace CommClass
{
	/// <summary>
	/// 公用常量
	/// </summary>
	public class Constant
	{
		public Constant()
		{
		}
		//数据库连接字符串，与HelpConstant.DBCONN_STRING同一设置
		public static readonly string ConnectString = ConfigurationSettings.AppSettings["ConnectString"];
	}
}
