/*
 * Builds the stored-procedure calls for one table. A caller fills Entity and may add search
 * conditions, then calls Load, GetDataReader, GetDataSet, Insert, Update, Delete or Save. Each of
 * these first stores a transaction kind in _TranType. GetstoredParams then turns that kind, every
 * Entity field and, for select calls, the accumulated WHERE text into parameters for
 * SchoolMajor_Sel_sp or SchoolMajor_Save_sp. Conditions build up in _SearchWhere across calls on
 * the same instance, and only the protected SearchWhere setter resets them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Share.Data;
using Safe.Class.Constant;

namespace Safe.Class.DataAccessLayer
{
	/// <summary>
	/// SchoolMajorBase 年(年本地区理科招生分数线) 类
	/// 支援SQLServer Stored Procedure
	/// 對TABLE : 年(年本地区理科招生分数线) 的CRUD實做
	/// </summary>
	public class SchoolMajorBase
	{
		/// <summary>
		/// 呼叫StoredProcedure 的種類
		/// </summary>
		private String _TranType;
		/// <summary>
		/// 呼叫StoredProcedure 的搜尋條件
		/// </summary>
		private String _SearchWhere;
		/// <summary>
		/// SchoolMajor Entity 传递的物件
		/// </summary>
		private SchoolMajorEntity _Entity;
		
		/// <summary>
		/// 年(年本地区理科招生分数线) 方法
		/// </summary>
		public SchoolMajorBase()
		{
			// Entity starts as a fresh SchoolMajorEntity, so GetstoredParams can read its fields
			// without a null check.
			_Entity	= new SchoolMajorEntity();
		}
		
		/// <summary>
		/// 繼承Class 的屬性：呼叫StoredProcedure 的種類
		/// </summary>
		protected String TranType
		{
			set { _TranType = value; }
			get { return _TranType; }
		}
		
		/// <summary>
		/// 繼承Class 的屬性：呼叫StoredProcedure 的搜尋條件
		/// </summary>
		protected String SearchWhere
		{
			// This setter is the only member that can clear or replace the conditions built up by
			// AddSearchWhere.
			set { _SearchWhere = value; }
			get { return _SearchWhere; }
		}
		
		/// <summary>
		/// 繼承Class 的屬性：客戶端傳入參數實例物件
		/// </summary>
		public SchoolMajorEntity Entity
		{
			set { _Entity = value; }
			get { return _Entity; }
		}
		
		/// <summary>
		/// 取得SqlCommand中的Parameters
		/// </summary>
		/// <param name="SPType"></param>
		/// <returns></returns>
		protected SqlParameter[] GetstoredParams(string SPType)
		{
			SqlParameter[] storedParams;
			
			// "Sel" gets 8 slots, with @SearchWhere in the last one (index 7). Any other SPType,
			// such as "Save", gets 7 slots, so the save procedure never receives search text.
			// Slots 0 to 6 have the same order in both cases.
			if(SPType=="Sel")
			{
				storedParams = new SqlParameter[8];
				storedParams[7] = new SqlParameter("@SearchWhere",SqlDbType.VarChar,5000);
				storedParams[7].Value = GetSearchWhere();
			}
			else storedParams = new SqlParameter[7];
			
			storedParams[0] = new SqlParameter("@TranType",SqlDbType.VarChar,40);
			// The value is whatever the calling public method stored just before. On a fresh
			// instance that has had no such call, it is null.
			storedParams[0].Value = this._TranType;

			storedParams[1] = new SqlParameter("@ID",SqlDbType.Int,4);
			// The sentinel means unset: the parameter is still added, but its Value stays null.
			// SqlClient treats that as not supplied rather than as SQL NULL.
			if (_Entity.ID != HelpConstant.INT_DEFAULT_VALUE)
			storedParams[1].Value = _Entity.ID;

			storedParams[2] = new SqlParameter("@SchoolID",SqlDbType.Int,4);
			if (_Entity.SchoolID != HelpConstant.INT_DEFAULT_VALUE)
			storedParams[2].Value = _Entity.SchoolID;

			storedParams[3] = new SqlParameter("@Major",SqlDbType.VarChar,20);
			if (_Entity.Major != HelpConstant.STRING_DEFAULT_VALUE)
			storedParams[3].Value = _Entity.Major;

			storedParams[4] = new SqlParameter("@SchoolSystem",SqlDbType.VarChar,10);
			if (_Entity.SchoolSystem != HelpConstant.STRING_DEFAULT_VALUE)
			storedParams[4].Value = _Entity.SchoolSystem;

			storedParams[5] = new SqlParameter("@LastEditBy",SqlDbType.VarChar,20);
			if (_Entity.LastEditBy != HelpConstant.STRING_DEFAULT_VALUE)
			storedParams[5].Value = _Entity.LastEditBy;

			// LastEditDt is held as a string and compared with the DATETIME default constant. It
			// is passed as VarChar(40), so the text reaches the procedure as it is.
			storedParams[6] = new SqlParameter("@LastEditDt",SqlDbType.VarChar,40);
			if (_Entity.LastEditDt != HelpConstant.DATETIME_DEFAULT_VALUE)
			storedParams[6].Value = _Entity.LastEditDt;
			
			return storedParams;
		}
		
		/// <summary>
		/// 取得安全的搜尋條件WHERE
		/// </summary>
		/// <returns>String</returns>
		private string GetSearchWhere()
		{
			// The leading " WHERE 1=1 " lets every fragment begin with its logical operator. With
			// no conditions, the text is just " WHERE 1=1 ", and the null field concatenates as
			// empty.
			return " WHERE 1=1 " + this._SearchWhere ;
		}
		
		/// <summary>
		/// 加入搜尋條件
		/// </summary>
		/// <param name="objColumnName">搜尋欄位名稱</param>
		/// <param name="ColumnNameType"></param>
		/// <param name="ComparisonOperator"></param>
		/// <param name="strColumnValue"></param>
		/// <param name="LogicalOperator"></param>
		public void AddSearchWhere(object objColumnName, string ColumnNameType, string ComparisonOperator, string strColumnValue,string LogicalOperator)
		{
			// Every single quote is removed, so "O'Neil" becomes "ONeil" and cannot end the quotes
			// placed around it below. A null value throws here.
			strColumnValue = strColumnValue.Replace("'","");
			//字串
			if(ColumnNameType==HelpConstant.COLUMNNAMETYPE_STRING)
			{
				//ex: Title like 'ABC%'
				if(ComparisonOperator==HelpConstant.COMPARE_LIKE)
				{
					// For column MAJOR and value "Math", this appends " AND isnull(MAJOR,'')",
					// then the operator, then "'Math%'", which is a prefix match. For a value not
					// defined in DBColumnName, Enum.GetName returns null, so the column name comes
					// out empty.
					this._SearchWhere = this._SearchWhere + LogicalOperator + "isnull(" + Enum.GetName(typeof(DBColumnName),objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "%'" ;
				}
				//ex: Title = 'ABC'
				else
				{
					// Non-LIKE string comparisons quote the value exactly, with no wildcard. An
					// empty value is still appended, so with equality it matches rows whose column
					// is null or empty.
					this._SearchWhere = this._SearchWhere + LogicalOperator + "isnull(" + Enum.GetName(typeof(DBColumnName),objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "'" ;
				}
			}
			//日期
			else if(ColumnNameType==HelpConstant.COLUMNNAMETYPE_DATE)
			{
				// Unlike strings, empty dates are skipped. The value is quoted as text and is not
				// checked to be a date.
				if(strColumnValue!="")
					this._SearchWhere = this._SearchWhere + LogicalOperator + "isnull(" + Enum.GetName(typeof(DBColumnName),objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "'" ;
			}
			//數字
			else if(ColumnNameType==HelpConstant.COLUMNNAMETYPE_NUMERIC)
			{
				decimal numericValue;
				// Numbers are appended unquoted, and only if they parse as decimal with Float
				// style under the invariant culture. "12.5" or "1e3" is added; "12,5" or "abc" is
				// dropped without notice. A ColumnNameType that matches none of the three branches
				// adds nothing.
				if(strColumnValue!="" && decimal.TryParse(strColumnValue, NumberStyles.Float, CultureInfo.InvariantCulture, out numericValue))
					this._SearchWhere = this._SearchWhere + LogicalOperator + "isnull(" + Enum.GetName(typeof(DBColumnName),objColumnName) + ",'')" + ComparisonOperator + strColumnValue ;
			}
		}
		
		/// <summary>
		/// 加入搜尋條件
		/// </summary>
		/// <param name="ColumnName">搜尋欄位名稱</param>
		/// <param name="ColumnNameType"></param>
		/// <param name="ComparisonOperator"></param>
		/// <param name="strColumnValue"></param>
		public void AddSearchWhere(object ColumnName,string ColumnNameType, string ComparisonOperator, string strColumnValue)
		{
			// The joining operator defaults to " AND ". It is padded with spaces because fragments
			// are concatenated directly.
			AddSearchWhere(ColumnName,ColumnNameType,ComparisonOperator,strColumnValue," AND ");
		}
		
		/// <summary>
		/// 加入搜尋條件
		/// </summary>
		/// <param name="searchWhere">SerachWhere的條件 like ' AND Title=PageTitle '</param>
		public void AddSearchWhere(string searchWhere)
		{
			AddSearchWhere(searchWhere," AND ");
		}
		
		/// <summary>
		/// 加入搜尋條件
		/// </summary>
		/// <param name="searchWhere">SerachWhere的條件 like ' AND Title=PageTitle '</param>
		/// <param name="LogicalOperator">SerachWhere邏輯連結子 ex: or and ...</param>
		public void AddSearchWhere(string searchWhere, string LogicalOperator)
		{
			// A whitespace-only fragment adds nothing; any other fragment is appended word for
			// word after the operator. A null fragment throws at Trim.
			if(searchWhere.Trim()!="")
			{
				this._SearchWhere = this._SearchWhere + LogicalOperator + searchWhere;
			}
		}
		/// <summary>
		/// 取得一筆 SchoolMajor 年(年本地区理科招生分数线) 類別實體
		/// </summary>
		/// <returns>SchoolMajor</returns>
		public bool Load()
		{
			// "ONE" together with the Entity fields asks for a single row. Any conditions already
			// in _SearchWhere are sent as well.
			this._TranType = "ONE";
			DataSet ds=SqlHelper.ExecuteDataset(HelpConstant.DBCONN_STRING,CommandType.StoredProcedure,"SchoolMajor_Sel_sp",GetstoredParams("Sel"));
			// Zero or several rows return false and leave Entity as it was. A row is copied only
			// when exactly one comes back.
			if(!(ds.Tables[0].Rows.Count==1))
				return false;
			DataRow dr			= ds.Tables[0].Rows[0];

			// Each DBNull column maps back to the same sentinel that GetstoredParams treats as
			// unset. Those columns are therefore sent without a value again on a later Update or
			// Save.
			_Entity.ID = dr["ID"]==DBNull.Value?HelpConstant.INT_DEFAULT_VALUE:Convert.ToInt32(dr["ID"]);
			_Entity.SchoolID = dr["SchoolID"]==DBNull.Value?HelpConstant.INT_DEFAULT_VALUE:Convert.ToInt32(dr["SchoolID"]);
			_Entity.Major = dr["Major"]==DBNull.Value?HelpConstant.STRING_DEFAULT_VALUE:dr["Major"].ToString();
			_Entity.SchoolSystem = dr["SchoolSystem"]==DBNull.Value?HelpConstant.STRING_DEFAULT_VALUE:dr["SchoolSystem"].ToString();
			_Entity.LastEditBy = dr["LastEditBy"]==DBNull.Value?HelpConstant.STRING_DEFAULT_VALUE:dr["LastEditBy"].ToString();
			_Entity.LastEditDt = dr["LastEditDt"]==DBNull.Value?HelpConstant.DATETIME_DEFAULT_VALUE:dr["LastEditDt"].ToString();
			
			return true;
		}
		/// <summary>
		/// 取得資料是否存在的Exist方法
		/// </summary>
		/// <returns></returns>
		private bool Exist()
		{
			// This runs the same "ONE" query as Load but only tests HasRows, so several matching
			// rows also count as existing. The reader is closed on both paths before returning.
			this._TranType = "ONE";
			SqlDataReader dr=SqlHelper.ExecuteReader(HelpConstant.DBCONN_STRING,CommandType.StoredProcedure,"SchoolMajor_Sel_sp",GetstoredParams("Sel"));
			if(dr.HasRows)
			{
				dr.Close();
				return true;
			}
			else
			{
				dr.Close();
				return false;
			}
		}
		/// <summary>
		/// 取得 SqlDataReader
		/// </summary>
		/// <returns>SqlDataReader</returns>
		public SqlDataReader GetDataReader()
		{
			// "SEARCH" uses the accumulated conditions. The reader is returned open, and the
			// caller has to close it.
			this._TranType = "SEARCH";
			SqlDataReader mySqlDataReader =SqlHelper.ExecuteReader(HelpConstant.DBCONN_STRING,CommandType.StoredProcedure,"SchoolMajor_Sel_sp",GetstoredParams("Sel"));
			return mySqlDataReader;
		}
		/// <summary>
		/// 取得 DataSet
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet GetDataSet()
		{
			this._TranType = "SEARCH";
			DataSet myDataSet =SqlHelper.ExecuteDataset(HelpConstant.DBCONN_STRING,CommandType.StoredProcedure,"SchoolMajor_Sel_sp",GetstoredParams("Sel"));
			return myDataSet;
		}
		
		/// <summary>
		/// 新增一筆 SchoolMajor 年(年本地区理科招生分数线) 資料至資料庫
		/// </summary>
		/// <returns>新增的ID</returns>
		public string Insert()
		{
			this._TranType = "INSERT";
			// The procedure's scalar result becomes a string. Convert.ToString turns null or
			// DBNull into "", which Save reads as failure.
			string newID=Convert.ToString(SqlHelper.ExecuteScalar(HelpConstant.DBCONN_STRING,CommandType.StoredProcedure,"SchoolMajor_Save_sp",GetstoredParams("Save")));
			return newID;
		}

		
		/// <summary>
		/// 刪除 SchoolMajor 年(年本地区理科招生分数线) 一筆資料
		/// </summary>
		/// <returns>成功/失敗</returns>
		public bool Delete()
		{
			this._TranType = "DELETE";
			try
			{
				// True means only that no exception was thrown; the affected row count is ignored.
				// Any exception returns false.
				SqlHelper.ExecuteNonQuery(HelpConstant.DBCONN_STRING,CommandType.StoredProcedure,"SchoolMajor_Save_sp",GetstoredParams("Save"));
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// 更新一筆 SchoolMajor 年(年本地区理科招生分数线) 資料至資料庫
		/// </summary>
		/// <returns>成功/失敗</returns>
		public bool Update()
		{
			this._TranType = "UPDATE";
			// The result is ExecuteNonQuery's affected row count. Zero, or -1 when the procedure
			// reports no count, returns false.
			int intResult=Convert.ToInt32(SqlHelper.ExecuteNonQuery(HelpConstant.DBCONN_STRING,CommandType.StoredProcedure,"SchoolMajor_Save_sp",GetstoredParams("Save")));
			if(intResult<1)  return false;
			else return true;
		}
		/// <summary>
		/// 儲存 SchoolMajor 年(年本地区理科招生分数线) 資料至資料庫
		/// 先判斷資料是否存在
		/// 如果存在則呼叫Update方法
		/// 反之則呼叫Insert方法
		/// </summary>
		/// <returns>成功/失敗</returns>
		public bool Save()
		{
			// Exist sets _TranType to "ONE", and Update or Insert then sets its own kind before
			// building parameters. The existence check and the write that follows therefore use
			// the same Entity values.
			if(Exist())
			{
				return Update();
			}
			else
			{
				return Insert().Length>0;
			}
		}
		/// <summary>
		/// Enum.GetName writes these member names word for word into the WHERE text, so renaming
		/// one changes the column the SQL refers to.
		/// </summary>
		public enum DBColumnName
		{
			ID,
			SCHOOLID,
			MAJOR,
			SCHOOLSYSTEM,
			LASTEDITBY,
			LASTEDITDT,
		}
	}
}
