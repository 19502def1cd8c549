/*
 * Reads and writes EdKillSend records through EdKillSend_Sel_sp for reads and EdKillSend_Save_sp
 * for writes, taking parameter values from Entity. Each data method first sets the private
 * transaction type. GetstoredParams then packs that type and every Entity field into
 * SqlParameters, so Entity must be filled before the call. Read calls also send filter text built
 * up by the AddSearchWhere overloads, which keeps growing across calls on the same instance. Save
 * combines Exist with Update or Insert.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Web;
using Share.Data;
using Safe.Class.Constant;

namespace Safe.Class.DataAccessLayer
{
	public class edKillSendBase

	{
		/// <summary>
		/// Member names are written verbatim into the filter as SQL column names, so renaming a
		/// member changes the generated query.
		/// </summary>
		public enum DBColumnName{
				ID,
				PONO,
				SENDDEPART,
				SENDCHARGER,
				KILLTYPE,
				LASTEDITBY,
				LASTEDITDT}

		private string _TranType;
		/// <summary>
		/// Starts null and only grows. GetSearchWhere puts WHERE 1=1 in front, so every appended
		/// piece can begin with its logical operator.
		/// </summary>
		private string _SearchWhere;

		private edKillSendEntity _Entity;

		public edKillSendBase()
		{
			_Entity = new edKillSendEntity();
		}

		#region 属性

		protected string TranType
		{
			get { return _TranType; }
			set { _TranType = value; }
		}

		protected string SearchWhere
		{
			get { return _SearchWhere; }
			set { _SearchWhere = value; }
		}

		public edKillSendEntity Entity
		{
			get	{ return _Entity; }
			set	{ _Entity = value; }
		}

		#endregion

		#region Store Procedure

		protected SqlParameter[] GetstoredParams(string SPType)
		{
			SqlParameter[] storedParams;

			// Read calls need the extra @SearchWhere slot at index 8. Any other SPType gets only
			// the eight field parameters.
			if (SPType == "Sel") //Sel用到更多的Parameter
				storedParams =  new SqlParameter[9];
			else
				storedParams = new SqlParameter[8];

			storedParams[0] = new SqlParameter("@TranType", SqlDbType.VarChar,40);
			storedParams[0].Value = _TranType;
			storedParams[1] = new SqlParameter("@ID", SqlDbType.Int,4);
			// A field still equal to its HelpConstant default leaves that parameter's Value unset,
			// so only fields the caller filled carry a value.
			if(_Entity.ID != HelpConstant.INT_DEFAULT_VALUE)
				storedParams[1].Value = _Entity.ID;
			storedParams[2] = new SqlParameter("@PONo", SqlDbType.VarChar,10);
			if (_Entity.PONo != HelpConstant.STRING_DEFAULT_VALUE)
				storedParams[2].Value = _Entity.PONo;
			storedParams[3] = new SqlParameter("@SendDepart", SqlDbType.VarChar,50);
			if (_Entity.SendDepart != HelpConstant.STRING_DEFAULT_VALUE)
				storedParams[3].Value = _Entity.SendDepart;
			storedParams[4] = new SqlParameter("@SendCharger", SqlDbType.VarChar,20);
			if (_Entity.SendCharger != HelpConstant.STRING_DEFAULT_VALUE)
				storedParams[4].Value = _Entity.SendCharger;
			storedParams[5] = new SqlParameter("@KillType", SqlDbType.VarChar,10);
			if (_Entity.KillType != HelpConstant.STRING_DEFAULT_VALUE)
				storedParams[5].Value = _Entity.KillType;
			storedParams[6] = new SqlParameter("@LastEditBy", SqlDbType.VarChar,20);
			if (_Entity.LastEditBy != HelpConstant.STRING_DEFAULT_VALUE)
				storedParams[6].Value = _Entity.LastEditBy;
			storedParams[7] = new SqlParameter("@LastEditDt", SqlDbType.VarChar,40);
			if (_Entity.LastEditDt != HelpConstant.DATETIME_DEFAULT_VALUE)
				storedParams[7].Value = _Entity.LastEditDt;

			if (SPType == "Sel")
			{
				storedParams[8] = new SqlParameter("@SearchWhere", SqlDbType.VarChar,5000);
				storedParams[8].Value = GetSearchWhere();
			}

			return storedParams;
		}

		#endregion
		
		#region 查询

		private string GetSearchWhere()
		{
			return " WHERE 1=1 " + _SearchWhere;
		}

		/// <summary>
		/// 加入查询条件
		/// </summary>
		/// <param name="objColumnName"></param>
		/// <param name="ColumnNameType"></param>
		/// <param name="ComparisonOperator"></param>
		/// <param name="strColumnValue"></param>
		/// <param name="LogicalOperator"></param>
		public void AddSearchWhere(object objColumnName, string ColumnNameType, string ComparisonOperator, string strColumnValue, string LogicalOperator)
		{
			// Single quotes are stripped before the value is placed inside quoted SQL text, so
			// O'Neil becomes ONeil. strColumnValue must not be null.
			strColumnValue = strColumnValue.Replace("'", "");            	

			// String conditions are appended even for an empty value, while date and numeric
			// conditions skip empty input. A ColumnNameType matching none of the three constants
			// adds nothing.
			if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_STRING)
			{
				if (ComparisonOperator == HelpConstant.COMPARE_LIKE)
				{
					// Example: column DBColumnName.PONO, value A1 and the default " AND " append "
					// AND isnull(PONO,'')", then the comparison operator, then 'A1%'. The value is
					// therefore matched as a prefix.
					_SearchWhere = _SearchWhere + LogicalOperator + "isnull(" + 
						System.Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')"+
						ComparisonOperator + "'"+ strColumnValue + "%'";                      
				}
				else
				{
					_SearchWhere = _SearchWhere + LogicalOperator + "isnull(" + 
						System.Enum.GetName(typeof(DBColumnName), objColumnName)  + ",'')"+
						ComparisonOperator + "'" + strColumnValue +"'";
				}

			}
			else if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_DATE)
			{
				if (strColumnValue != "") 
				{		
					_SearchWhere = _SearchWhere + LogicalOperator + "isnull(" + 
						System.Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')"+
						ComparisonOperator + "'"+ strColumnValue + "'";					
				}

			}
			else if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_NUMERIC)
			{
				decimal numericValue;
				// Numeric values go in unquoted, so they are added only when they parse as a
				// decimal in the invariant culture. 12.5 or -3e2 pass, but 1,000 fails because
				// Float style allows no group separator, and that condition is dropped silently.
				if (strColumnValue != "" && decimal.TryParse(strColumnValue, NumberStyles.Float, CultureInfo.InvariantCulture, out numericValue)) 
				{					
					_SearchWhere = _SearchWhere + LogicalOperator + "isnull(" + 
						System.Enum.GetName(typeof(DBColumnName), objColumnName)+ ",'')"+
						ComparisonOperator + strColumnValue;					
				}
			}		
		}



		/// <summary>
		/// 加入查询条件
		/// </summary>
		/// <param name="ColumnName"></param>
		/// <param name="ColumnNameType"></param>
		/// <param name="ComparisonOperator"></param>
		/// <param name="strColumnValue"></param>
		public void AddSearchWhere(object ColumnName, string ColumnNameType, string ComparisonOperator, string strColumnValue)
		{
			AddSearchWhere(ColumnName, ColumnNameType, ComparisonOperator, strColumnValue, " AND ");
		}
	

		/// <summary>
		/// 加入形如: ID = '001' 这样的查询条件
		/// </summary>
		/// <param name="searchWhere"></param>
		public void AddSearchWhere(string searchWhere)
		{  
			AddSearchWhere(searchWhere, " AND ");
		}

		/// <summary>
		/// 加入形如: ID = '001' 这样的查询条件
		/// </summary>
		/// <param name="searchWhere"></param>
		/// <param name="LogicalOperator"></param>
		public void AddSearchWhere(string searchWhere, string LogicalOperator)
		{
			// Blank or whitespace-only text is ignored. Anything else is appended as given, with
			// no quote stripping or column lookup.
			if (searchWhere.Trim() != "")
			{
				_SearchWhere = _SearchWhere + LogicalOperator + searchWhere;
			}
		}

		#endregion
		
		#region 各种数据处理方法

		/// <summary>
		/// 装载EdKillSend记录。
		/// </summary>
		/// <returns>boolean 是否成功</returns>
		public bool Load()
		{
			// ONE is sent along with the current Entity fields and the accumulated filter text.
			_TranType = "ONE";
			DataSet ds = SqlHelper.ExecuteDataset(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "EdKillSend_Sel_sp", GetstoredParams("Sel") );
			
			// Fills Entity only when exactly one row comes back. Zero or several rows return false
			// and leave Entity unchanged.
			if (ds.Tables[0].Rows.Count == 1 )
			{
				DataRow dr = ds.Tables[0].Rows[0] ;

				// DBNull columns map back to the same HelpConstant defaults that GetstoredParams
				// treats as unset.
				_Entity.ID = dr["ID"] == System.DBNull.Value ? HelpConstant.INT_DEFAULT_VALUE : Convert.ToInt32(dr["ID"]);

				_Entity.PONo = dr["PONo"] == System.DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["PONo"].ToString() ;

				_Entity.SendDepart = dr["SendDepart"] == System.DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["SendDepart"].ToString() ;

				_Entity.SendCharger = dr["SendCharger"] == System.DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["SendCharger"].ToString() ;

				_Entity.KillType = dr["KillType"] == System.DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["KillType"].ToString() ;

				_Entity.LastEditBy = dr["LastEditBy"] == System.DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["LastEditBy"].ToString() ;

				_Entity.LastEditDt = dr["LastEditDt"] == System.DBNull.Value ? HelpConstant.DATETIME_DEFAULT_VALUE : dr["LastEditDt"].ToString() ;
				
				
				return true ;
			}
			else
			{
				return false ;
			}		
		}

		/// <summary>
		/// 得到EdKillSend是否存在这个记录。
		/// </summary>
		/// <returns>boolean 是否存在</returns>
		private bool Exist()
		{
			_TranType = "ONE";
			SqlDataReader dr = SqlHelper.ExecuteReader(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "EdKillSend_Sel_sp", GetstoredParams("Sel") );
	
			// Returns true for one or more rows, unlike Load, which needs exactly one. The reader
			// is closed on both paths.
			if (dr.HasRows)
			{
				dr.Close();
				return true ;
			}
			else
			{
				dr.Close();
				return false;
			}
		}

		/// <summary>
		/// 得到EdKillSend的记录(Data Reader)，调用者需关闭该DataReader。
		/// </summary>
		/// <returns>SqlDataReader</returns>
		public SqlDataReader GetDataReader()
		{
			_TranType = "SEARCH";
			SqlDataReader dr = SqlHelper.ExecuteReader(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "EdKillSend_Sel_sp", GetstoredParams("Sel") );
			return dr;
		}

		/// <summary>
		/// 得到EdKillSend的记录(DataSet)。
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet GetDataSet()
		{
			_TranType = "SEARCH";
			DataSet ds = SqlHelper.ExecuteDataset(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "EdKillSend_Sel_sp", GetstoredParams("Sel") );
			return ds;
		}

		/// <summary>
		/// 新增EdKillSend记录
		/// </summary>
		/// <returns>string</returns>
		public string Insert()
		{
			_TranType = "INSERT";
			// Convert.ToString turns a null or DBNull scalar into an empty string, which Save
			// treats as a failed insert.
			string strID = Convert.ToString(SqlHelper.ExecuteScalar(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "EdKillSend_Save_sp", GetstoredParams("Save") ));
			return strID;
		}

		/// <summary>
		/// 删除EdKillSend记录
		/// </summary>
		/// <returns>boolean 是否成功</returns>
		public bool Delete()
		{
			_TranType = "DELETE";
			try
			{
				// The affected row count is not checked, and any exception is swallowed and
				// reported as false.
				SqlHelper.ExecuteNonQuery(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "EdKillSend_Save_sp", GetstoredParams("Save") );
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// 更新EdKillSend记录
		/// </summary>
		/// <returns>boolean 是否成功</returns>
		public bool Update()
		{
			_TranType = "UPDATE";
			int i = Convert.ToInt32(SqlHelper.ExecuteNonQuery(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "EdKillSend_Save_sp", GetstoredParams("Save") ));
			if (i < 1 ) //Update failed
				return false ;
			else
				return true ;
		}

		/// <summary>
		/// Save
		/// </summary>
		/// <returns>boolean 是否成功</returns>
		public bool Save()
		{	
			// Exist and the following write are separate calls with no shared transaction. Both
			// use the same Entity and filter, and each sets its own TranType before building
			// parameters.
			if (Exist()) // Select
			{
				return Update() ;
			}
			else
			{
				return (Insert().Length > 0);
			}
		}
		#endregion	
	}
}
