using System.Data.SqlClient;
using Share.Data;
using Safe.Class.Constant;
using Safe.Class.DataAccessLayer;


namespace Safe.Class.BusinessLogicLayer
{
	/// <summary>
	/// SchoolOnTotal 高校地区录取分数线总表 Class
	/// 支援SQLServer Stored Procedure
	/// 對TABLE : 高校地区录取分数线总表 的CRUD實做
	/// </summary>
	public class SchoolOnTotal:SchoolOnTotalBase
	{
		/// <summary>
		/// Adds no members; all CRUD and search behaviour comes from SchoolOnTotalBase.
		/// </summary>
		public SchoolOnTotal()
		{
		}
	}
}
