/*
 * Reads and saves school relation records through a select procedure and a save procedure, with
 * SchoolRelationEntity carrying field values in both directions. Conditions from the
 * AddSearchWhere overloads build up in one string, which read calls send behind a fixed WHERE 1=1
 * prefix. Every operation sets the transaction type before GetstoredParams reads it together with
 * the entity. Load fills the entity from exactly one row, the two search methods return results as
 * a reader or a DataSet, and Save tests for an existing row with the Load query before choosing
 * Update or Insert.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Share.Data;
using Safe.Class.Constant;
using System.Web.UI.WebControls;

namespace Safe.Class.DataAccessLayer
{
    public class SchoolRelationBase
    {
        #region Enum
        /// <summary>
        /// The column-based AddSearchWhere uses these names as column text; for example,
        /// CHARGERNAME gives isnull(CHARGERNAME,'').
        /// </summary>
        public enum DBColumnName
        {
            ID,
            SCHOOLID,
            CHARGERNAME,
            RELATIONNAME,
            RELATIONTEL,
            RELATIONDATE,
            REMARK,
            LASTEDITBY,
            LASTEDITDT
        };
        #endregion

        #region Variable
        private string _TranType;
        /// <summary>
        /// Fragments added here stay for the instance's lifetime, so later Load, Exist or search
        /// calls also apply earlier conditions.
        /// </summary>
        private string _SearchWhere;
        private SchoolRelationEntity _Entity;
        #endregion

        #region Construct
        public SchoolRelationBase()
        {
            _Entity = new SchoolRelationEntity();
        }
        #endregion

        #region Property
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

        public SchoolRelationEntity Entity
        {
            get { return _Entity; }
            set { _Entity = value; }
        }
        #endregion

        #region function
        protected SqlParameter[] GetstoredParams(string SPType)
        {
            SqlParameter[] paraNew;
            if (SPType == "Sel")
            {
                paraNew = new SqlParameter[11];
                paraNew[10] = new SqlParameter("@SearchWhere", SqlDbType.VarChar, 5000);
                paraNew[10].Value = GetSearchWhere();
            }
            else
            {
                paraNew = new SqlParameter[10];
            }
            paraNew[0] = new SqlParameter("@TranType", SqlDbType.VarChar, 40);
            paraNew[0].Value = _TranType;
            paraNew[1] = new SqlParameter("@ID", SqlDbType.Int, 4);

            if (_Entity.ID != HelpConstant.INT_DEFAULT_VALUE)
                paraNew[1].Value = _Entity.ID;

            paraNew[2] = new SqlParameter("@Schoolid", SqlDbType.Int, 4);

            if (_Entity.Schoolid != HelpConstant.INT_DEFAULT_VALUE)
                paraNew[2].Value = _Entity.Schoolid;

            paraNew[3] = new SqlParameter("@Chargername", SqlDbType.VarChar, 20);

            if (_Entity.Chargername != HelpConstant.STRING_DEFAULT_VALUE)
                paraNew[3].Value = _Entity.Chargername;

            paraNew[4] = new SqlParameter("@Relationname", SqlDbType.VarChar, 20);

            if (_Entity.Relationname != HelpConstant.STRING_DEFAULT_VALUE)
                paraNew[4].Value = _Entity.Relationname;

            paraNew[5] = new SqlParameter("@RelationTel", SqlDbType.VarChar, 50);

            if (_Entity.RelationTel != HelpConstant.STRING_DEFAULT_VALUE)
                paraNew[5].Value = _Entity.RelationTel;

            // RelationDate is compared with the datetime default but sent as varchar text of up to
            // 40 characters, the same form Load stores.
            paraNew[6] = new SqlParameter("@RelationDate", SqlDbType.VarChar, 40);

            if (_Entity.RelationDate != HelpConstant.DATETIME_DEFAULT_VALUE)
                paraNew[6].Value = _Entity.RelationDate;

            // Remark allows up to 2000 characters, far more than the other text parameters.
            paraNew[7] = new SqlParameter("@Remark", SqlDbType.VarChar, 2000);

            if (_Entity.Remark != HelpConstant.STRING_DEFAULT_VALUE)
                paraNew[7].Value = _Entity.Remark;

            paraNew[8] = new SqlParameter("@LastEditBy", SqlDbType.VarChar, 20);

            if (_Entity.LastEditBy != HelpConstant.STRING_DEFAULT_VALUE)
                paraNew[8].Value = _Entity.LastEditBy;

            paraNew[9] = new SqlParameter("@LastEditDt", SqlDbType.VarChar, 40);

            if (_Entity.LastEditDt != HelpConstant.DATETIME_DEFAULT_VALUE)
                paraNew[9].Value = _Entity.LastEditDt;
            return paraNew;
        }

        /// <summary>
        /// 組合SQL判斷式
        /// </summary> 
        /// <returns></returns>
        private string GetSearchWhere()
        {
            // The fixed true condition lets every appended fragment start with AND or another
            // operator.
            return " WHERE 1=1 " + _SearchWhere;
        }

        /// <summary>
        /// Single quotes are removed before the value is quoted. For example, (RELATIONNAME,
        /// string, "=", "ab'c") appends " AND isnull(RELATIONNAME,'')='abc'". Unknown
        /// ColumnNameType values append nothing.
        /// </summary>
        public void AddSearchWhere(object objColumnName, string ColumnNameType, string ComparisonOperator, string strColumnValue, string LogicalOperator)
        {
            strColumnValue = strColumnValue.Replace("'", "");
            if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_STRING)
            {
                if (ComparisonOperator == HelpConstant.COMPARE_LIKE)
                {
                    // Adds % after the value, so like matches values starting with it. An empty
                    // value becomes '%' and is still appended.
                    _SearchWhere += LogicalOperator + "isnull(" + Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "%'";
                }
                else
                {
                    _SearchWhere += LogicalOperator + "isnull(" + Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "'";
                }
            }
            else if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_DATE)
            {
                // A blank date adds no condition at all.
                if (strColumnValue != "")
                {
                    _SearchWhere += LogicalOperator + "isnull(" + Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "'";
                }
            }
            else if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_NUMERIC)
            {
                // Non-numeric characters are removed and then each "--" is dropped. For example,
                // "(3-4)x" becomes "(3-4)" and "5--1" becomes "51", which are written unquoted.
                strColumnValue = Regex.Replace(strColumnValue, @"[^0-9.,()\s-]", "").Replace("--", "");
                if (strColumnValue != "")
                {
                    _SearchWhere += LogicalOperator + "isnull(" + Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + strColumnValue;
                }
            }
        }

        /// <summary>
        /// Joins with " AND " by default.
        /// </summary>
        public void AddSearchWhere(object ColumnName, string ColumnNameType, string ComparisonOperator, string strColumnValue)
        {
            AddSearchWhere(ColumnName, ColumnNameType, ComparisonOperator, strColumnValue, " AND ");
        }

        public void AddSearchWhere(string searchWhere)
        {
            AddSearchWhere(searchWhere, " AND ");
        }

        /// <summary>
        /// The fragment is appended as written, with no quote removal.
        /// </summary>
        public void AddSearchWhere(string searchWhere, string LogicalOperator)
        {
            if (searchWhere.Trim() != "")
            {
                _SearchWhere += LogicalOperator + searchWhere;
            }
        }

        public bool Load()
        {
            _TranType = "ONE";
            DataSet dtSet = SqlHelper.ExecuteDataset(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolRelation_Sel_sp",
                                                            GetstoredParams("Sel"));

            // Unless exactly one row comes back, returns false without touching the entity.
            if (dtSet.Tables[0].Rows.Count != 1)
                return false;
            else
            {
                DataRow datarow = dtSet.Tables[0].Rows[0];

                // Each DBNull column is mapped back to its HelpConstant default, so the field is
                // again treated as unset on the next save.
                _Entity.ID = (datarow["ID"] == DBNull.Value) ? HelpConstant.INT_DEFAULT_VALUE : Convert.ToInt32(datarow["ID"]);
                _Entity.Schoolid = (datarow["Schoolid"] == DBNull.Value) ? HelpConstant.INT_DEFAULT_VALUE : Convert.ToInt32(datarow["Schoolid"]);
                _Entity.Chargername = (datarow["Chargername"] == DBNull.Value) ? HelpConstant.STRING_DEFAULT_VALUE : datarow["Chargername"].ToString();
                _Entity.Relationname = (datarow["Relationname"] == DBNull.Value) ? HelpConstant.STRING_DEFAULT_VALUE : datarow["Relationname"].ToString();
                _Entity.RelationTel = (datarow["RelationTel"] == DBNull.Value) ? HelpConstant.STRING_DEFAULT_VALUE : datarow["RelationTel"].ToString();
                _Entity.RelationDate = (datarow["RelationDate"] == DBNull.Value) ? HelpConstant.DATETIME_DEFAULT_VALUE : datarow["RelationDate"].ToString();
                _Entity.Remark = (datarow["Remark"] == DBNull.Value) ? HelpConstant.STRING_DEFAULT_VALUE : datarow["Remark"].ToString();
                _Entity.LastEditBy = (datarow["LastEditBy"] == DBNull.Value) ? HelpConstant.STRING_DEFAULT_VALUE : datarow["LastEditBy"].ToString();
                _Entity.LastEditDt = (datarow["LastEditDt"] == DBNull.Value) ? HelpConstant.DATETIME_DEFAULT_VALUE : datarow["LastEditDt"].ToString();
                return true;
            }
        }

        /// <summary>
        /// Checks for rows with the same "ONE" query and filter as Load, and closes the reader
        /// before either return.
        /// </summary>
        private bool Exist()
        {
            _TranType = "ONE";

            SqlDataReader sqlDataReader = SqlHelper.ExecuteReader(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolRelation_Sel_sp", GetstoredParams("Sel"));
            if (sqlDataReader.HasRows)
            {
                sqlDataReader.Close();
                return true;
            }
            else
            {
                sqlDataReader.Close();
                return false;
            }
        }
        /// <summary>
        /// The open reader passes to the caller, who must close it.
        /// </summary>
        public SqlDataReader GetDataReader()
        {
            _TranType = "SEARCH";

            SqlDataReader sqlDataReader = SqlHelper.ExecuteReader(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolRelation_Sel_sp", GetstoredParams("Sel"));

            return sqlDataReader;
        }

        public DataSet GetDataSet()
        {
            _TranType = "SEARCH";

            DataSet dtSet = SqlHelper.ExecuteDataset(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolRelation_Sel_sp", GetstoredParams("Sel"));
            return dtSet;
        }

        /// <summary>
        /// A null or DBNull scalar becomes an empty string, which Save reads as failure.
        /// </summary>
        public string Insert()
        {
            _TranType = "INSERT";

            string newID = Convert.ToString(SqlHelper.ExecuteScalar(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolRelation_Save_sp",
                                                        GetstoredParams("Save")));

            return newID;
        }

        /// <summary>
        /// Returns false instead of letting a procedure exception escape.
        /// </summary>
        public bool Delete()
        {
            _TranType = "DELETE";
            try
            {
                SqlHelper.ExecuteNonQuery(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolRelation_Save_sp",
                                            GetstoredParams("Save"));
                return true;
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the procedure reports at least one affected row.
        /// </summary>
        public bool Update()
        {
            _TranType = "UPDATE";

            int effectedRows = Convert.ToInt32(SqlHelper.ExecuteNonQuery(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolRelation_Save_sp",GetstoredParams("Save")));

            if (effectedRows < 1)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Exist uses the current entity and filter, so what locates the row is also what Update
        /// sends.
        /// </summary>
        public bool Save()
        {
            if (Exist())
            {
                return Update();
            }
            else
            {
                if (Insert().Length > 0)
                    return true;
                else
                    return false;
            }
        }
        #endregion
    }
}
