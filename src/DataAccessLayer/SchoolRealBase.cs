/*
 * Reads and writes SchoolReal rows through two stored procedures: SchoolReal_Sel_sp for lookups
 * and searches, and SchoolReal_Save_sp for insert, update and delete. The instance keeps three
 * pieces of state: Entity holds column values, _TranType names the action, and _SearchWhere
 * accumulates a WHERE fragment built by the AddSearchWhere overloads. Each database method sets
 * _TranType first; then GetstoredParams turns the entity and, for selects, the search text into
 * parameters. Callers therefore fill Entity or add conditions before calling Load, GetDataSet,
 * GetDataReader or Save. Save runs Exist with the same parameters to choose between Update and
 * Insert.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Globalization;
using Safe.Class.Constant;
namespace Safe.Class.DataAccessLayer
{
	/// <summary>
	/// SchoolReal檔 
	/// </summary>
	public class SchoolRealBase {
    // 資料庫欄位名稱  
		public enum DBColumnName{ID, SCHOOLID, DELIVERDT, BOYTOTAL, GIRLTOTAL, LEADERID, LASTEDITBY, LASTEDITDT}
		private string _TranType;
		/// <summary>
		/// Starts null and is only appended to, never reset here, so conditions accumulate across
		/// every query made on the same instance; a null start concatenates as empty.
		/// </summary>
		private string _SearchWhere;
    private SchoolRealEntity _Entity;

    // *** 建構函數
		public SchoolRealBase() 
		{
      // Creating the entity here lets GetstoredParams read its fields without a null check;
      // assigning null to Entity later makes that method throw.
      _Entity = new SchoolRealEntity();
		}

    // *** Property Name: TranType
    // *** 目的: 存取交易類別
    // *** 用法: 
    // *** 參數: 交易類別名稱
    // *** 回傳值:
    // ***       C:Create  R:Retrieve U:Update D:Delete
		protected string TranType 		
    {
      get
      {
        return _TranType;
      }
      set
      {
        _TranType = value;
      }
    }

    // 存取搜尋欄位
    protected string SearchWhere
    {
      get
      {
        return _SearchWhere;
      }
      set
      {
        _SearchWhere = value;
      }
    } 

    ///<summary>存取業務物件</summary>
    public SchoolRealEntity Entity
    {
      get
      {
        return _Entity;
      }
      set
      {
        _Entity = value;
      }
    }

		// *** Function name: GetstoredParams
		// *** 目的: 回傳一個參數化的物件陣列，放到 SQL 當中
		// *** 用法: 如果是 Get 的話要傳查詢條件回來
		protected SqlParameter[] GetstoredParams(string SPType) 
		{
      // 如果是 Get 有一個查詢條件的參數要傳，所以陣列增加
      SqlParameter[] prams;
      // Only "Sel" adds the tenth slot for the search text; the Save calls pass "Save" and get
      // nine parameters.
      if (SPType == "Sel")
      {
        prams = new SqlParameter[10];
        // The WHERE text travels as a VarChar of up to 5000 characters.
        prams[9] = new SqlParameter("@SearchWhere", SqlDbType.VarChar, 5000);
        prams[9].Value = GetSearchWhere();
      }
      else
      {
        prams = new SqlParameter[9];  
      }

      prams[0] = new SqlParameter("@TranType",SqlDbType.VarChar,40);
      prams[0].Value = _TranType;

      // When an entity field still equals its HelpConstant default, Value stays null, which
      // SqlClient treats as not supplied, so the procedure's own default for that parameter
      // applies.
      prams[1] = new SqlParameter("@ID",SqlDbType.Int,4); 
      if (_Entity.ID != HelpConstant.INT_DEFAULT_VALUE) prams[1].Value = _Entity.ID; 
   
      prams[2] = new SqlParameter("@SchoolID",SqlDbType.Int,4); 
      if (_Entity.SchoolID != HelpConstant.INT_DEFAULT_VALUE) prams[2].Value = _Entity.SchoolID; 
   
      // Dates are passed as VarChar text, so any conversion to a date happens inside the
      // procedure.
      prams[3] = new SqlParameter("@DeliverDT",SqlDbType.VarChar,40); 
      if (_Entity.DeliverDT != HelpConstant.DATETIME_DEFAULT_VALUE) prams[3].Value = _Entity.DeliverDT; 
   
      prams[4] = new SqlParameter("@BoyTotal",SqlDbType.Int,4); 
      if (_Entity.BoyTotal != HelpConstant.INT_DEFAULT_VALUE) prams[4].Value = _Entity.BoyTotal; 
   
      prams[5] = new SqlParameter("@GirlTotal",SqlDbType.Int,4); 
      if (_Entity.GirlTotal != HelpConstant.INT_DEFAULT_VALUE) prams[5].Value = _Entity.GirlTotal; 
   
      prams[6] = new SqlParameter("@LeaderID",SqlDbType.Int,4); 
      if (_Entity.LeaderID != HelpConstant.INT_DEFAULT_VALUE) prams[6].Value = _Entity.LeaderID; 
   
      prams[7] = new SqlParameter("@LastEditBy",SqlDbType.VarChar,20); 
      if (_Entity.LastEditBy != HelpConstant.STRING_DEFAULT_VALUE) prams[7].Value = _Entity.LastEditBy; 
   
      prams[8] = new SqlParameter("@LastEditDt",SqlDbType.VarChar,40); 
      if (_Entity.LastEditDt != HelpConstant.DATETIME_DEFAULT_VALUE) prams[8].Value = _Entity.LastEditDt; 
   
      return prams;
		}


    // *** Function name: GetSearchWhere
    // *** 目的: 回傳一個查詢條件的陣列，放到 SQL 當中
    // *** 
    private string GetSearchWhere()
    {
       // 1=1的小技巧，AddSearchWhere就從 AND 開始累積即可
      return " WHERE 1=1 " + _SearchWhere; 
    }


		// *** Function name: AddSearchWhere		
		// *** 相關參數請參考 Constant.cs 的說明
		public void AddSearchWhere(object objColumnName, string ColumnNameType, 
      string ComparisonOperator, string strColumnValue, string LogicalOperator) 
		{
      // Single quotes are removed from the value, so O'Neil becomes ONeil; a null value throws
      // here.
      strColumnValue = strColumnValue.Replace("'", "");
    
      if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_STRING) 
      {   
        if (ComparisonOperator == HelpConstant.COMPARE_LIKE)
        {
          // LIKE adds a trailing % for a prefix match: column LASTEDITBY with value ab appends
          // LogicalOperator, isnull(LASTEDITBY,''), the operator and 'ab%'. Enum.GetName returns
          // null for an undefined value, leaving the column name empty.
          _SearchWhere = _SearchWhere + LogicalOperator + "isnull(" + System.Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "%'";
        }
        else
        {
          _SearchWhere = _SearchWhere + LogicalOperator + "isnull(" + System.Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "'";;
        }
      }
      else if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_DATE)
      {
        // An empty date value adds nothing, whereas an empty string value above still appends a
        // comparison with ''.
        if (strColumnValue != "")
        {
          _SearchWhere = _SearchWhere + LogicalOperator + "isnull(" + System.Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "'";
        }
      }
      else if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_NUMERIC)
      {
        // 數值欄位只接受數字,避免把其他內容帶進 SQL
        decimal numericValue;
        // The value must parse as an invariant-culture decimal allowing only surrounding
        // whitespace, a sign and a decimal point; thousands separators or exponents fail, and a
        // failure silently adds no condition.
        if (strColumnValue != "" && decimal.TryParse(strColumnValue,
          NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
          CultureInfo.InvariantCulture, out numericValue))
        {
          // Numeric values are appended unquoted: 12 against BOYTOTAL appends LogicalOperator,
          // isnull(BOYTOTAL,''), the operator and 12.
          _SearchWhere = _SearchWhere + LogicalOperator + "isnull(" + System.Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + strColumnValue;
        }
      }
    }  

		// *** Function name: AddSearchWhere
		// *** 相關參數請參考 Constant.cs 的說明 
    public void AddSearchWhere(object ColumnName, string ColumnNameType, 
      string ComparisonOperator, string strColumnValue) 
		{
      // Defaults the joining operator to AND.
      this.AddSearchWhere(ColumnName, ColumnNameType, ComparisonOperator, strColumnValue, " AND ");
    }  

		// *** Function name: AddSearchWhere
		// *** 相關參數請參考 Constant.cs 的說明
    public void AddSearchWhere(string searchWhere) 
		{
      this.AddSearchWhere(searchWhere, " AND ");
		}

		// *** Function name: AddSearchWhere
		// *** 相關參數請參考 Constant.cs 的說明
    public void AddSearchWhere(string searchWhere, string LogicalOperator) 
    {      
      // A raw fragment is appended as given, without quote stripping; blank or whitespace-only
      // text is skipped, and null throws at Trim.
      if (searchWhere.Trim() != "")
      {
        _SearchWhere = _SearchWhere + LogicalOperator + searchWhere;
      }
    }

		// *** Function name: Load
		// *** 目的: 根據查詢條件讀取一筆 SchoolReal 並設定欄位的值
    public bool Load() 
    {
      _TranType = "ONE";
      DataSet ds = Share.Data.SqlHelper.ExecuteDataset(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolReal_Sel_sp", GetstoredParams("Sel"));
      
			// Zero rows or more than one row return false and leave Entity untouched.
			if (ds.Tables[0].Rows.Count != 1) 
			{
        return false;
			} 
			else 
			{
        DataRow row = ds.Tables[0].Rows[0];
        // DBNull maps to the same defaults GetstoredParams skips, so a loaded null column is later
        // sent as an unsupplied parameter.
        _Entity.ID = (row["ID"] == DBNull.Value)?HelpConstant.INT_DEFAULT_VALUE:System.Convert.ToInt32(row["ID"]);
        _Entity.SchoolID = (row["SchoolID"] == DBNull.Value)?HelpConstant.INT_DEFAULT_VALUE:System.Convert.ToInt32(row["SchoolID"]);
        _Entity.DeliverDT = (row["DeliverDT"] == DBNull.Value)?HelpConstant.DATETIME_DEFAULT_VALUE:row["DeliverDT"].ToString();
        _Entity.BoyTotal = (row["BoyTotal"] == DBNull.Value)?HelpConstant.INT_DEFAULT_VALUE:System.Convert.ToInt32(row["BoyTotal"]);
        _Entity.GirlTotal = (row["GirlTotal"] == DBNull.Value)?HelpConstant.INT_DEFAULT_VALUE:System.Convert.ToInt32(row["GirlTotal"]);
        _Entity.LeaderID = (row["LeaderID"] == DBNull.Value)?HelpConstant.INT_DEFAULT_VALUE:System.Convert.ToInt32(row["LeaderID"]);
        _Entity.LastEditBy = (row["LastEditBy"] == DBNull.Value)?HelpConstant.STRING_DEFAULT_VALUE:row["LastEditBy"].ToString();
        _Entity.LastEditDt = (row["LastEditDt"] == DBNull.Value)?HelpConstant.DATETIME_DEFAULT_VALUE:row["LastEditDt"].ToString();
				return true;
			} 
    }


		// *** Function name: Exist
		// *** 目的: 根據查詢條件, 判斷 SchoolReal 是否存在
    private bool Exist() 
    {
			_TranType = "ONE";
			SqlDataReader dr = Share.Data.SqlHelper.ExecuteReader(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolReal_Sel_sp", GetstoredParams("Sel"));
			// Only the presence of a row matters; the reader is closed on both branches before
			// returning.
			if (dr.HasRows) 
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

		// *** Function name: GetDataReader
		// *** 目的: 回傳一個Reader讓呼叫者自行處理
		public SqlDataReader GetDataReader()
		{
			_TranType = "SEARCH";
			// The reader is returned open, and the caller is responsible for closing it.
			SqlDataReader dr = Share.Data.SqlHelper.ExecuteReader(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolReal_Sel_sp", GetstoredParams("Sel"));
			return dr;
		}

		// *** Function name: GetDataSet
		// *** 目的: 回傳一個DataSet讓呼叫者自行處理
		public DataSet GetDataSet()
		{
			_TranType = "SEARCH";
			DataSet ds = Share.Data.SqlHelper.ExecuteDataset(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolReal_Sel_sp", GetstoredParams("Sel"));
			return ds;
		}

		// *** Function name: Insert		
		// *** 目的: 將資料寫進 SchoolReal
    public String Insert()
		{
			_TranType = "INSERT";
      // Convert.ToString turns a null or DBNull scalar into an empty string, which Save reads as a
      // failed insert.
      string strNewID = Convert.ToString(Share.Data.SqlHelper.ExecuteScalar(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolReal_Save_sp", GetstoredParams("Save")));  
			return strNewID;
		}

		// *** Function name: Delete		
		// *** 目的: 刪除 SchoolReal
    public bool Delete()
    {
      _TranType = "DELETE";
      try
      {
        // Any exception is swallowed and reported as false; success does not depend on how many
        // rows were removed.
        Share.Data.SqlHelper.ExecuteNonQuery(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolReal_Save_sp", GetstoredParams("Save"));  
		return true;
      }
      catch
      {
        return false;
      }
    }

		// *** Function name: Update		
		// *** 目的: 更新 SchoolReal
    public bool Update() 
    {
      _TranType = "UPDATE";
      // Fewer than one affected row is reported as false.
      int intUpdateCount = Convert.ToInt32(Share.Data.SqlHelper.ExecuteNonQuery(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolReal_Save_sp", GetstoredParams("Save")));
      if (intUpdateCount < 1) 
        return false;
      else
        return true;
    }
    
		// *** Function name: Save		
		// *** 目的: 儲存 SchoolReal
    public bool Save()
    {
      // Exist searches with the current entity and search text under ONE. If any row matches,
      // Update runs; otherwise Insert runs and succeeds when it returns a non-empty string.
      if (Exist()) 
      {
        return Update();
      }
      else 
      {
        return (Insert().Length > 0);
      }
    }
	}  
}
