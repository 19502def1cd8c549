/*
 * Builds stored-procedure parameters from a SchoolPlanEntity and runs them through SqlHelper
 * against SchoolPlan_Sel_sp for reads and SchoolPlan_Save_sp for writes. Each public data method
 * first sets _TranType, which GetstoredParams sends as @TranType, and then calls GetstoredParams,
 * which maps every entity field to a parameter. Filters collect in _SearchWhere through the
 * AddSearchWhere overloads and travel only with the "Sel" parameter set. They therefore narrow
 * Load, Exist, GetDataReader and GetDataSet, but not Insert, Update or Delete. Load copies a row
 * back into the entity, and Save calls Exist first to choose between Update and Insert.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Share.Data;
using Safe.Class;
using Safe.Class.Constant;
using Safe.Class.DataAccessLayer ;

namespace Safe.Class.DataAccessLayer
{

	/// <summary>
	/// Data Access Layer for SchoolPlan table
	/// </summary>
	public  class  SchoolPlanBase
	{
        #region Private Variable Area
        /// <summary>
        /// Each public data method overwrites this just before GetstoredParams runs, so it holds
        /// the action of the most recent call.
        /// </summary>
        private string _TranType;	// Transaction type
        /// <summary>
        /// Grows with each AddSearchWhere call and nothing in this class resets it, so filters stay
        /// in force for every later query on the same instance. It starts as null, which string
        /// concatenation treats as empty.
        /// </summary>
        private string _SearchWhere;	// Search where-clause
        /// <summary>
        /// Supplies the values sent as parameters and receives the row read by Load. A field equal
        /// to its HelpConstant default counts as unset.
        /// </summary>
        private SchoolPlanEntity _Entity;	// SchoolPlan entity

        #endregion Private Variable Area

        #region Public Constructor Area

        public SchoolPlanBase()
        {
            _Entity = new SchoolPlanEntity();
        }

        #endregion Public Constructor Area

        #region Property Area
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

        /// <summary>
        /// Replacing the entity changes the source of all later parameters and the target that Load
        /// fills.
        /// </summary>
        public SchoolPlanEntity Entity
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

        #endregion Property Area

        #region Metheds'
        /// <summary>
        /// Get sqlparams for procedure
        /// </summary>
        /// <param name="SPType">The type of process</param>
        /// <returns></returns>
        protected SqlParameter[] GetstoredParams(string SPType)
        {
            SqlParameter[] myParams;
            // Only "Sel" adds a ninth parameter, @SearchWhere at index 8. "Save" or any other
            // value gives just the eight shared parameters.
            if (SPType == "Sel")
            {
                myParams = new SqlParameter[9];
                myParams[8] = new SqlParameter("@SearchWhere", SqlDbType.VarChar, 5000);
                myParams[8].Value = GetSearchWhere();
            }
            else
            {
                myParams = new SqlParameter[8];
            }

            myParams[0] = new SqlParameter("@TranType", SqlDbType.VarChar, 40);
            myParams[0].Value = _TranType;
            myParams[1] = new SqlParameter("@ID", SqlDbType.Int, 4);
            // A field equal to its HelpConstant default keeps a null Value, so the sentinel itself
            // is never sent. The same check repeats for every field below.
            if (_Entity.ID != Safe.Class.Constant.HelpConstant.INT_DEFAULT_VALUE) myParams[1].Value = _Entity.ID;
            myParams[2] = new SqlParameter("@SchoolID", SqlDbType.Int, 4);
            if (_Entity.SchoolID != Safe.Class.Constant.HelpConstant.INT_DEFAULT_VALUE) myParams[2].Value = _Entity.SchoolID;
            // The entity holds dates as strings, and they are sent as VarChar(40) rather than as a
            // SQL date type.
            myParams[3] = new SqlParameter("@DeliverDT", SqlDbType.VarChar, 40);
            if (_Entity.DeliverDT != Safe.Class.Constant.HelpConstant.DATETIME_DEFAULT_VALUE) myParams[3].Value = _Entity.DeliverDT;
            myParams[4] = new SqlParameter("@BoyTotal", SqlDbType.Int, 4);
            if (_Entity.BoyTotal != Safe.Class.Constant.HelpConstant.INT_DEFAULT_VALUE) myParams[4].Value = _Entity.BoyTotal;
            myParams[5] = new SqlParameter("@GirlTotal", SqlDbType.Int, 4);
            if (_Entity.GirlTotal != Safe.Class.Constant.HelpConstant.INT_DEFAULT_VALUE) myParams[5].Value = _Entity.GirlTotal;
            myParams[6] = new SqlParameter("@LastEditBy", SqlDbType.VarChar, 20);
            if (_Entity.LastEditBy != Safe.Class.Constant.HelpConstant.STRING_DEFAULT_VALUE) myParams[6].Value = _Entity.LastEditBy;
            myParams[7] = new SqlParameter("@LastEditDt", SqlDbType.VarChar, 40);
            if (_Entity.LastEditDt != Safe.Class.Constant.HelpConstant.DATETIME_DEFAULT_VALUE) myParams[7].Value = _Entity.LastEditDt;

            return myParams;
        }


        /// <summary>
        /// Get SearchWhere string for searching
        /// </summary>
        private string GetSearchWhere()
        {
            // The leading 1=1 lets every stored condition begin with its logical operator. For
            // example, " AND isnull(SCHOOLID,'')=12" becomes " WHERE 1=1  AND
            // isnull(SCHOOLID,'')=12".
            return " WHERE 1=1 " + _SearchWhere;
        }
	    
        /// <summary>
        /// Appends one condition in the form LogicalOperator + isnull(column,'') +
        /// ComparisonOperator + value. The column text is the DBColumnName member name for
        /// objColumnName. A column type other than the three HelpConstant types appends nothing.
        /// strColumnValue must not be null, because Replace is called on it first.
        /// </summary>
        public void AddSearchWhere(object objColumnName,string ColumnNameType,string ComparisonOperator, string strColumnValue ,string LogicalOperator)
        {
            // Single quotes are dropped before the value is wrapped in quotes, so O'Neil is
            // matched as ONeil.
            strColumnValue = strColumnValue.Replace("'", "");
            if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_STRING)
            {
                if (ComparisonOperator == HelpConstant.COMPARE_LIKE)
                {
                    // The like form puts % after the value, so the condition matches values that
                    // begin with it.
                    _SearchWhere = _SearchWhere + LogicalOperator + "isnull(" + Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "%'";
                }
                else
                {
                    _SearchWhere = _SearchWhere + LogicalOperator + "isnull(" + Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "'";
                }
            }
            else if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_DATE)
            {
                // An empty date adds no condition, so callers can pass blank inputs straight
                // through.
                if (strColumnValue != "")
                {
                    _SearchWhere = _SearchWhere + LogicalOperator + "isnull(" + Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "'";
                }
            }
            else if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_NUMERIC)
            {
                decimal numericValue;
                // An empty or unparsable value adds no condition. Float style with the invariant
                // culture accepts 1.5 and 1e3 but rejects 1,000.
                if (strColumnValue != "" && decimal.TryParse(strColumnValue, NumberStyles.Float, CultureInfo.InvariantCulture, out numericValue))
                {
                    // An accepted value is appended unquoted, exactly as typed. For example,
                    // (SCHOOLID, numeric, "=", "12") with the default AND appends " AND
                    // isnull(SCHOOLID,'')=12".
                    _SearchWhere = _SearchWhere + LogicalOperator + "isnull(" + Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + strColumnValue;
                }
            }
        }

        public void AddSearchWhere(object ColumnName,string ColumnNameType,string ComparisonOperator, string strColumnValue)
        {
            AddSearchWhere(ColumnName, ColumnNameType, ComparisonOperator, strColumnValue, " AND ");
        }

        public void AddSearchWhere(string searchWhere)
        {
            AddSearchWhere(searchWhere, " AND ");
        }
        /// <summary>
        /// Raw filter text is appended unchanged. Blank or whitespace-only text is skipped, and
        /// null text throws on Trim.
        /// </summary>
        public void AddSearchWhere(string searchWhere, string LogicalOperator)
        {
            if (searchWhere.Trim() != "")
            {
                _SearchWhere = _SearchWhere + LogicalOperator + searchWhere;
            }
        }
        /// <summary>
        /// Load entity and return true/false
        /// </summary>
        public bool Load()
        {
            // Any filter already in _SearchWhere is sent as well, so it also narrows this
            // single-record lookup.
            _TranType = "ONE";
            DataSet ds = SqlHelper.ExecuteDataset(HelpConstant.DBCONN_STRING,
                CommandType.StoredProcedure,"SchoolPlan_Sel_sp",GetstoredParams("Sel"));

            // Zero rows and several rows both return false and leave the entity untouched.
            if(ds.Tables[0].Rows.Count != 1)
                return false;

            DataRow dr = ds.Tables[0].Rows[0];
                // DBNull maps back to the HelpConstant sentinels, so columns that were empty on
                // loading are sent as unset on the next write.
                _Entity.ID = dr["ID"]==System.DBNull.Value?HelpConstant.INT_DEFAULT_VALUE:Convert.ToInt32(dr["ID"]);
                _Entity.SchoolID = dr["SchoolID"]==System.DBNull.Value?HelpConstant.INT_DEFAULT_VALUE:Convert.ToInt32(dr["SchoolID"]);
                _Entity.DeliverDT = dr["DeliverDT"]==System.DBNull.Value?HelpConstant.DATETIME_DEFAULT_VALUE:dr["DeliverDT"].ToString();
                _Entity.BoyTotal = dr["BoyTotal"]==System.DBNull.Value?HelpConstant.INT_DEFAULT_VALUE:Convert.ToInt32(dr["BoyTotal"]);
                _Entity.GirlTotal = dr["GirlTotal"]==System.DBNull.Value?HelpConstant.INT_DEFAULT_VALUE:Convert.ToInt32(dr["GirlTotal"]);
                _Entity.LastEditBy = dr["LastEditBy"]==System.DBNull.Value?HelpConstant.STRING_DEFAULT_VALUE:dr["LastEditBy"].ToString();
                _Entity.LastEditDt = dr["LastEditDt"]==System.DBNull.Value?HelpConstant.DATETIME_DEFAULT_VALUE:dr["LastEditDt"].ToString();

                return true;
        }

        /// <summary>
        /// Check whehter the entity is existed
        /// </summary>
        private bool Exist()
        {
            // Runs the same ONE query as Load but only checks whether any row came back. Several
            // matches therefore count as existing here, while Load would return false for them.
            // The reader is closed in both branches.
            _TranType = "ONE";
            SqlDataReader dr = SqlHelper.ExecuteReader(HelpConstant.DBCONN_STRING,
                CommandType.StoredProcedure,"SchoolPlan_Sel_sp",GetstoredParams("Sel"));

            if (dr.HasRows)
            {   dr.Close();
                return true;}
            else
            {   dr.Close();
                return false;}
        }

        /// <summary>
        /// Get SchoolPlan list
        /// </summary>
        /// <returns></returns>
        public SqlDataReader GetDataReader()
        {
            // SEARCH returns the list narrowed by _SearchWhere. The reader comes back open for the
            // caller to read and close.
            _TranType = "SEARCH";
            SqlDataReader dr = SqlHelper.ExecuteReader(HelpConstant.DBCONN_STRING,
                CommandType.StoredProcedure,"SchoolPlan_Sel_sp",GetstoredParams("Sel"));
            return dr;
        }

        /// <summary>
        /// Get SchoolPlan list in DataSet
        /// </summary>
        /// <returns></returns>
        public DataSet GetDataSet()
        {
            _TranType = "SEARCH";
            DataSet ds = SqlHelper.ExecuteDataset(HelpConstant.DBCONN_STRING,
                CommandType.StoredProcedure,"SchoolPlan_Sel_sp",GetstoredParams("Sel"));
            return ds;
        }

        /// <summary>
        /// Insert entity
        /// </summary>
        public string Insert()
        {
            _TranType = "INSERT";

            // Convert.ToString turns a null or DBNull scalar into an empty string, which Save
            // treats as failure. Any other scalar is returned as its text.
            string new_ID = Convert.ToString(SqlHelper.ExecuteScalar(HelpConstant.DBCONN_STRING,
                CommandType.StoredProcedure,"SchoolPlan_Save_sp",GetstoredParams("Save")));
            return new_ID;
        }

        /// <summary>
        /// Delete / Update/Save entity
        /// </summary>
        public bool Delete()
        {
            // Returns true whenever no exception is thrown, even if no row was removed. Any
            // exception becomes false.
            _TranType = "DELETE";
            try
            {
                 SqlHelper.ExecuteNonQuery(HelpConstant.DBCONN_STRING,
                    CommandType.StoredProcedure, "SchoolPlan_Save_sp", GetstoredParams("Save"));
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Update()
        {
            _TranType = "UPDATE";
            // The affected-row count from ExecuteNonQuery decides the result: one or more gives
            // true, and anything below one gives false.
            int iSuccess = Convert.ToInt32(SqlHelper.ExecuteNonQuery(HelpConstant.DBCONN_STRING,
                CommandType.StoredProcedure,"SchoolPlan_Save_sp",GetstoredParams("Save")));
            if (iSuccess < 1) 
				return false; 
			else
				return true;

        }
        public bool Save()
        {
            // Exist and the following write both use the current entity and any filter, so the
            // branch is chosen from the same values that are then written.
            if (Exist())
            {
                return Update();
            }
            else
            {
                return Insert() != "";
            }
        }

        #endregion Methods'

        #region Database Column Name Enum

		/// <summary>
		/// Member names are written verbatim as column names by AddSearchWhere, so renaming a
		/// member changes the generated SQL.
		/// </summary>
		public enum DBColumnName
		{
			ID,
			SCHOOLID,
			DELIVERDT,
			BOYTOTAL,
			GIRLTOTAL,
			LASTEDITBY,
			LASTEDITDT
		}

		#endregion
 
	}
}	//end of namespace
