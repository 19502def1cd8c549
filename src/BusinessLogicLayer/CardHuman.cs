using System.Data.SqlClient;
using Safe.Class.DataAccessLayer;
using Safe.Class.Constant;
namespace Safe.Class.BusinessLogicLayer
{
	/// <summary>
	/// DB_CardHumanBLL 。
	/// </summary>
	public class CardHuman :CardHumanBase
	{		
		/// <summary>
		/// 建構的時候會先執行區段構造函數
		/// </summary>
		public CardHuman():base()
		{
		}
	}
}
