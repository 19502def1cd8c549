/*
 * Wraps the SchoolLeader_Sel_sp and SchoolLeader_Save_sp stored procedures for one record held in
 * a SchoolLeaderEntity. Callers fill Entity and can build filter text with AddSearchWhere. Each
 * public operation then sets _TranType and calls GetstoredParams, which turns the mode, the entity
 * and, for selects, the filter into SqlParameters. Reads go through the select procedure and
 * writes through the save procedure. Save picks Update or Insert depending on whether the select
 * finds a row. Entity and filter stay on the instance between calls, so conditions added once
 * apply to every later select.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI;
using Share.Data;
using Safe.Class.Constant;

namespace Safe.Class.DataAccessLayer
{
    public class SchoolLeaderBase
    {
        private string _TranType;
        /// <summary>
        /// Accumulated filter fragments; it starts null, which concatenation treats as empty, and
        /// nothing in this class clears it.
        /// </summary>
        private string _SearchWhere;
        private SchoolLeaderEntity _Entity;

        public SchoolLeaderBase()
        {
            _Entity = new SchoolLeaderEntity();
        }



        /// <summary>
        /// Protected so subclasses such as SchoolLeader can choose a mode before calling
        /// GetstoredParams themselves.
        /// </summary>
        protected string TranType
        {
            get { return _TranType; }
            set { _TranType = value; }
        }

        protected string SearchWhere
        {
            get{return _SearchWhere;}
            set{_SearchWhere=value;}
        }

        public SchoolLeaderEntity Entity
        {
            get{return _Entity;}
            set{_Entity=value;}
        }

        /// <summary>
        /// Builds the parameter array for either procedure: SPType "Sel" yields ten parameters,
        /// including the filter, and any other value yields nine. Slots 0 to 8 are the same in both
        /// cases.
        /// </summary>
        protected SqlParameter[] GetstoredParams( string SPType)
        {

            SqlParameter[] _params;

            //+------------+
            //| SELECT 參數|
            //+------------+
            if (SPType == "Sel")
            {
                // The select array is one slot longer; slot 9 carries the full WHERE clause from
                // GetSearchWhere.
                _params = new SqlParameter[10];
                    _params[9] = new SqlParameter("@SearchWhere",SqlDbType.VarChar,5000);
                    _params[9].Value =  GetSearchWhere();
            }
            //+------------+
            //| 其它參數   |
            //+------------+
            else
            {
                _params = new SqlParameter[9];
            }

            //+---------------+
            //| 共用的參數    |
            //+---------------+
            _params[0] = new SqlParameter("@TranType",SqlDbType.VarChar,40);
                _params[0].Value = _TranType;

            _params[1] = new SqlParameter("@ID",SqlDbType.Int,4);
                // A field that still equals its default constant gets no Value, so the sentinel is
                // never sent as data; the same rule applies to every field below.
                if (_Entity.ID != HelpConstant.INT_DEFAULT_VALUE) _params[1].Value= _Entity.ID;

            _params[2] = new SqlParameter("@Leadername",SqlDbType.VarChar,20);
                if (_Entity.Leadername != HelpConstant.STRING_DEFAULT_VALUE) _params[2].Value= _Entity.Leadername;

            _params[3] = new SqlParameter("@Duty",SqlDbType.VarChar,50);
                if (_Entity.Duty != HelpConstant.STRING_DEFAULT_VALUE) _params[3].Value= _Entity.Duty;

            _params[4] = new SqlParameter("@IdCard",SqlDbType.VarChar,20);
                if (_Entity.IdCard != HelpConstant.STRING_DEFAULT_VALUE) _params[4].Value= _Entity.IdCard;

            _params[5] = new SqlParameter("@SchoolID",SqlDbType.Int,4);
                if (_Entity.SchoolID != HelpConstant.INT_DEFAULT_VALUE) _params[5].Value= _Entity.SchoolID;

            _params[6] = new SqlParameter("@Tel",SqlDbType.VarChar,50);
                if (_Entity.Tel != HelpConstant.STRING_DEFAULT_VALUE) _params[6].Value= _Entity.Tel;

            _params[7] = new SqlParameter("@LastEditBy",SqlDbType.VarChar,20);
                if (_Entity.LastEditBy != HelpConstant.STRING_DEFAULT_VALUE) _params[7].Value= _Entity.LastEditBy;

            _params[8] = new SqlParameter("@LastEditDt",SqlDbType.VarChar,40);
                // LastEditDt is checked against the datetime sentinel but sent as VarChar(40).
                if (_Entity.LastEditDt != HelpConstant.DATETIME_DEFAULT_VALUE) _params[8].Value= _Entity.LastEditDt;

            return _params;
        }

        private string GetSearchWhere()
        {
                // With no conditions this yields " WHERE 1=1 ". The 1=1 lets every appended
                // fragment begin with its logical operator, e.g. " WHERE 1=1  AND
                // isnull(TEL,'')='123'".
                return " WHERE 1=1 "+ _SearchWhere;
        }

        /// <summary>
        /// Member names are written verbatim into the SQL as column names, e.g. DBColumnName.TEL
        /// becomes TEL.
        /// </summary>
        public enum DBColumnName
        {
            ID,
            LEADERNAME,
            DUTY,
            IDCARD,
            SCHOOLID,
            TEL,
            LASTEDITBY,
            LASTEDITDT,
        } 

        /// <summary>
        /// Appends one condition to _SearchWhere, formatted by ColumnNameType. An unrecognised type
        /// appends nothing. Single quotes are removed from the value first, so O'Neil becomes
        /// ONeil.
        /// </summary>
        public void AddSearchWhere(object objColumnName,string ColumnNameType,string ComparisonOperator,string strColumnValue,string LogicalOperator)
        {
           
           // 1.刪除字串中的單引號
           strColumnValue=strColumnValue.Replace("'","");         
        
           // 2.組合語法
           if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_STRING)
           {
               if (ComparisonOperator == HelpConstant.COMPARE_LIKE)
               {
                   // For LIKE the value gets a trailing %, so LEADERNAME with value "Wa" produces
                   // a prefix match on 'Wa%'; the operator text is inserted exactly as passed.
                   _SearchWhere = _SearchWhere +LogicalOperator+ "isnull(" + System.Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "%'";
               }
               else
               {
                   _SearchWhere = _SearchWhere +LogicalOperator+"isnull(" + System.Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "'";
               }
           }


            //「日期」可以沒有輸入
            else if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_DATE)
            {
                // An empty date value adds no condition, so an unfilled date field does not
                // restrict the search.
                if (strColumnValue != "")
                {
                        _SearchWhere = _SearchWhere + LogicalOperator + "isnull(" + System.Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "'";
                }
            }


            //數字可以沒有輸入
           else if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_NUMERIC)
           {
               decimal numericValue;
               // A value that is empty or not a decimal is skipped. "12.50" is parsed and written
               // back with invariant formatting as 12.50, unquoted.
               if (strColumnValue != "" && decimal.TryParse(strColumnValue, out numericValue))
               {
                   _SearchWhere = _SearchWhere + LogicalOperator + "isnull(" + System.Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + numericValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
               }
           }
           

           
        }

        public void AddSearchWhere(object ColumnName,string ColumnNameType, string ComparisonOperator,string strColumnValue)
        {
           // Defaults the joining operator to " AND ".
           this.AddSearchWhere(ColumnName,ColumnNameType,ComparisonOperator,strColumnValue," AND ");
        }
        

        public void AddSearchWhere(string searchWhere)
        {
            this.AddSearchWhere(searchWhere," AND ");
        }
        public void AddSearchWhere(string searchWhere,string LogicalOperator)
        {


            // A blank or whitespace-only fragment is ignored; any other fragment is appended
            // unchanged, with no quote stripping.
            if (searchWhere.Trim()!= "")
            {
                _SearchWhere = _SearchWhere + LogicalOperator + searchWhere;
            }
        }



        //******************************
        //* Public Method
        //*   Load/GetDataSet/GetDataReader/
        //*   Insert/Update/Delete/Save
        //******************************
        //*************************
        //* 讀資料 
        //* 並且"設變數
        public bool Load()
        {
            
            // 由於之前有一個 TranType 是 TABLE ，有可能會影響到目前的 TRANTYPE 設定，
            //所以一定要把它清空
            _TranType ="ONE";
            // Uses the current entity fields and the accumulated filter together as the select
            // criteria.
            DataSet ds = SqlHelper.ExecuteDataset(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolLeader_Sel_sp", GetstoredParams("Sel"));
            // Only exactly one row counts as success; zero or several rows return false and leave
            // the entity unchanged.
            if (ds.Tables[0].Rows.Count == 1)
            {
                DataRow dr=ds.Tables[0].Rows[0];
               // A DBNull column maps back to the matching default constant, so a later
               // GetstoredParams leaves that parameter unset.
               _Entity.ID = dr["ID"] == DBNull.Value ? HelpConstant.INT_DEFAULT_VALUE : Convert.ToInt32(dr["ID"]);
               _Entity.Leadername = dr["Leadername"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Leadername"].ToString();
               _Entity.Duty = dr["Duty"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Duty"].ToString();
               _Entity.IdCard = dr["IdCard"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["IdCard"].ToString();
               _Entity.SchoolID = dr["SchoolID"] == DBNull.Value ? HelpConstant.INT_DEFAULT_VALUE : Convert.ToInt32(dr["SchoolID"]);
               _Entity.Tel = dr["Tel"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Tel"].ToString();
               _Entity.LastEditBy = dr["LastEditBy"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["LastEditBy"].ToString();
               _Entity.LastEditDt = dr["LastEditDt"] == DBNull.Value ? HelpConstant.DATETIME_DEFAULT_VALUE : dr["LastEditDt"].ToString();

               // 返回成功
               return true;
            }
            else
            {
              return  false;
            }

        }




        private bool Exist()
        {
            //由於之前有一個 TranType 是 TABLE ，有可能會影響到目前的 TRANTYPE 設定，
            //所以一定要把它清空
            _TranType ="ONE";
            // Runs the same select as Load but only checks for any row, closing the reader on both
            // paths.
            SqlDataReader dr = SqlHelper.ExecuteReader(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolLeader_Sel_sp", GetstoredParams("Sel"));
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

        public SqlDataReader GetDataReader()
        {
            _TranType = "SEARCH";
            // The reader is returned open, so the caller owns it and must close it.
            SqlDataReader dr = SqlHelper.ExecuteReader( HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolLeader_Sel_sp", GetstoredParams("Sel"));
            return dr;
        }


        public DataSet GetDataSet()
        {
            _TranType ="SEARCH";
            DataSet ds = SqlHelper.ExecuteDataset( HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolLeader_Sel_sp", GetstoredParams("Sel"));
            return ds;
        }



        public string Insert()
        {
           _TranType ="INSERT";
           // Convert.ToString turns a null scalar into "", which Save reads as a failed insert.
           string id= Convert.ToString(SqlHelper.ExecuteScalar( HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolLeader_Save_sp", GetstoredParams("Save")));
           return id;

        }

        public bool  Delete()
        {
          _TranType ="DELETE";
           // Any exception is caught and reported as false; success means no exception, not that a
           // row was removed.
           try 
            {
                 SqlHelper.ExecuteNonQuery(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolLeader_Save_sp", GetstoredParams("Save"));
                 return true;
            }
            catch
            {
                 return false;
            }
        }



        public bool  Update()
        {
          _TranType ="UPDATE"; 
           int effected= Convert.ToInt32(SqlHelper.ExecuteNonQuery( HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolLeader_Save_sp", GetstoredParams("Save")));
           // Fewer than one affected row gives false, including the -1 that ExecuteNonQuery
           // reports when no count is returned.
           if (effected<1) return false;
           return true; 
           
        }


        public bool Save()
        {
           // Exist uses the current entity and any accumulated filter, so earlier AddSearchWhere
           // calls affect whether this updates or inserts.
           if (Exist())
           {
               return Update();
           }
           else
           {
               return (Insert().Length>0);
           } 
        }
    }
}
