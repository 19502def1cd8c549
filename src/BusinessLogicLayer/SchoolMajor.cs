using System.Data.SqlClient;
using Share.Data;
using Safe.Class.Constant;
using Safe.Class.DataAccessLayer;


namespace Safe.Class.BusinessLogicLayer
{
	/// <summary>
	/// SchoolMajor 年(年本地区理科招生分数线) Class
	/// 支援SQLServer Stored Procedure
	/// 對TABLE : 年(年本地区理科招生分数线) 的CRUD實做
	/// </summary>
	public class SchoolMajor:SchoolMajorBase
	{
		/// <summary>
		/// Adds no members; all CRUD and search behaviour comes from SchoolMajorBase.
		/// </summary>
		public SchoolMajor()
		{
		}
	}
}
