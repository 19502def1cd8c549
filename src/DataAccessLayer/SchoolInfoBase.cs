/*
 * Maps one school record between a SchoolInfoEntity and two stored procedures, one that selects
 * and one that saves. Every operation first sets _TranType, then GetstoredParams turns that value
 * and each entity field into SQL parameters, leaving a parameter without a value while its field
 * still holds the matching default constant. Search conditions pile up in _SearchWhere through the
 * AddSearchWhere overloads and reach the database only with the "Sel" parameter set, behind "WHERE
 * 1=1". Load copies a single returned row back into the entity, and Save runs the same select to
 * choose between Update and Insert.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Safe.Class.BusinessLogicLayer;
namespace Safe.Class.DataAccessLayer
{    
    public class SchoolInfoBase
    {
        /// <summary>
        /// AddSearchWhere turns a member into SQL text with Enum.GetName, so each member name is
        /// written into the query exactly as spelled here. A value with no matching member yields
        /// null, which concatenates as nothing.
        /// </summary>
        public enum DBColumnName
        {
            ID,
            SCHOOLNO,
            SCHOOLNAME,
            ADDRESS,
            LICENSE,
            ORGANIZECODE,
            ENTERPRISECODE,
            SCHOOLMASTER,
            MASTERTEL,
            MASTERMOBILE,
            JOBCHARGE,
            CHARGETEL,
            CHARGEMOBILE,
            WEBSITE,
            POSTCODE,
            EMAIL,
            PRIOVINCE,
            SHOOLTYPE,
            SHOOLLEVEL,
            EDUCATIONTYPE,
            TEACHERTOTAL,
            WORKERTOTAL,
            HIGHTITLETOTAL,
            MIDTITLETOTAL,
            SCHOOLAREA,
            LOCALPER,
            OTHERPER,
            DISTRIBUTE,
            LIFEMANAGE,
            REMARK,
            DATAFROM,
            CONFIRMMETHOD,
            COOPERATION,
            EVALUATION,
            JUDGEIDEA,
            CONFIRMCHARGER,
            CONFIRMDT,
            FILLFORMDT,
            LASTEDITBY,
            LASTEDITDT
            
        }
        
        private string _TranType;
        /// <summary>
        /// Starts null, and C# concatenation treats null as empty, so the first appended condition
        /// needs no special case. Appends only ever extend it, and only the protected SearchWhere
        /// setter can reset it, so conditions persist across calls on the same instance.
        /// </summary>
        private string _SearchWhere;
        private SchoolInfoEntity _Entity;


        /// <summary>
        /// The entity is created here so GetstoredParams and Load can read and write its fields
        /// without a null check.
        /// </summary>
        public SchoolInfoBase()
        {
            _Entity = new SchoolInfoEntity();
        }


        #region Property
        /// <summary>
        /// Protected so derived classes such as SchoolInfo can pick the branch before calling
        /// GetstoredParams themselves.
        /// </summary>
        protected string TranType
        {
            get{return _TranType;}
            set {_TranType = value;}
        }
        
        protected string SearchWhere
        {
            get{return _SearchWhere;}
            set {_SearchWhere = value;}			
        }

        /// <summary>
        /// GetstoredParams and Load work on whatever instance is current, so replacing it swaps the
        /// data the next call sends or fills.
        /// </summary>
        public SchoolInfoEntity Entity
        {
            get{return _Entity;}
            set{_Entity = value;}
        }

        #endregion
 

        #region StoredProcedure SqlParameter[]

        protected SqlParameter[] GetstoredParams(string SPType) 
        {   
            SqlParameter[] param = null;
            // The comparison is exact and case-sensitive. Any other string, such as "Save" or
            // "FillSchoolName", produces 41 parameters and sends no search text.
            if (SPType=="Sel") {
                param = new SqlParameter[42];
                // The search string is built at parameter time, so conditions added after this
                // call are not included.
                param[41] = new SqlParameter("@SearchWhere",SqlDbType.VarChar,5000);
                param[41].Value = GetSearchWhere();
            }else {
                param = new SqlParameter[41];
            }

			param[0] = new SqlParameter("@TranType",SqlDbType.VarChar,40);
			param[0].Value = _TranType;
			param[1] = new SqlParameter("@ID",SqlDbType.Int,4); 
            // When a field equals its default constant, Value stays null, which ADO.NET treats as
            // no value supplied. Unset entity fields therefore never overwrite data with the
            // sentinel.
            if (_Entity.ID != Constant.HelpConstant.INT_DEFAULT_VALUE) 
                param[1].Value = _Entity.ID;
			param[2] = new SqlParameter("@SchoolNo",SqlDbType.VarChar,20); 
            if (_Entity.SchoolNo != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[2].Value = _Entity.SchoolNo;
			param[3] = new SqlParameter("@SchoolName",SqlDbType.VarChar,100); 
            if (_Entity.SchoolName != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[3].Value = _Entity.SchoolName;
			param[4] = new SqlParameter("@Address",SqlDbType.VarChar,100); 
            if (_Entity.Address != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[4].Value = _Entity.Address;
			param[5] = new SqlParameter("@License",SqlDbType.VarChar,50); 
            if (_Entity.License != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[5].Value = _Entity.License;
			param[6] = new SqlParameter("@OrganizeCode",SqlDbType.VarChar,50); 
            if (_Entity.OrganizeCode != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[6].Value = _Entity.OrganizeCode;
			param[7] = new SqlParameter("@EnterpriseCode",SqlDbType.VarChar,50); 
            if (_Entity.EnterpriseCode != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[7].Value = _Entity.EnterpriseCode;
			param[8] = new SqlParameter("@SchoolMaster",SqlDbType.VarChar,20); 
            if (_Entity.SchoolMaster != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[8].Value = _Entity.SchoolMaster;
			param[9] = new SqlParameter("@MasterTel",SqlDbType.VarChar,50); 
            if (_Entity.MasterTel != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[9].Value = _Entity.MasterTel;
			param[10] = new SqlParameter("@MasterMobile",SqlDbType.VarChar,50); 
            if (_Entity.MasterMobile != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[10].Value = _Entity.MasterMobile;
			param[11] = new SqlParameter("@JobCharge",SqlDbType.VarChar,20); 
            if (_Entity.JobCharge != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[11].Value = _Entity.JobCharge;
			param[12] = new SqlParameter("@ChargeTel",SqlDbType.VarChar,50); 
            if (_Entity.ChargeTel != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[12].Value = _Entity.ChargeTel;
			param[13] = new SqlParameter("@ChargeMobile",SqlDbType.VarChar,50); 
            if (_Entity.ChargeMobile != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[13].Value = _Entity.ChargeMobile;
			param[14] = new SqlParameter("@Website",SqlDbType.VarChar,50); 
            if (_Entity.Website != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[14].Value = _Entity.Website;
			param[15] = new SqlParameter("@Postcode",SqlDbType.VarChar,20); 
            if (_Entity.Postcode != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[15].Value = _Entity.Postcode;
			param[16] = new SqlParameter("@Email",SqlDbType.VarChar,50); 
            if (_Entity.Email != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[16].Value = _Entity.Email;
			param[17] = new SqlParameter("@Priovince",SqlDbType.VarChar,2); 
            if (_Entity.Priovince != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[17].Value = _Entity.Priovince;
			param[18] = new SqlParameter("@ShoolType",SqlDbType.VarChar,2); 
            if (_Entity.ShoolType != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[18].Value = _Entity.ShoolType;
			param[19] = new SqlParameter("@ShoolLevel",SqlDbType.VarChar,2); 
            if (_Entity.ShoolLevel != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[19].Value = _Entity.ShoolLevel;
			param[20] = new SqlParameter("@EducationType",SqlDbType.VarChar,20); 
            if (_Entity.EducationType != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[20].Value = _Entity.EducationType;
			param[21] = new SqlParameter("@TeacherTotal",SqlDbType.Int,4); 
            if (_Entity.TeacherTotal != Constant.HelpConstant.INT_DEFAULT_VALUE) 
                param[21].Value = _Entity.TeacherTotal;
			param[22] = new SqlParameter("@WorkerTotal",SqlDbType.Int,4); 
            if (_Entity.WorkerTotal != Constant.HelpConstant.INT_DEFAULT_VALUE) 
                param[22].Value = _Entity.WorkerTotal;
			param[23] = new SqlParameter("@HightitleTotal",SqlDbType.Int,4); 
            if (_Entity.HightitleTotal != Constant.HelpConstant.INT_DEFAULT_VALUE) 
                param[23].Value = _Entity.HightitleTotal;
			param[24] = new SqlParameter("@MidtitleTotal",SqlDbType.Int,4); 
            if (_Entity.MidtitleTotal != Constant.HelpConstant.INT_DEFAULT_VALUE) 
                param[24].Value = _Entity.MidtitleTotal;
			param[25] = new SqlParameter("@SchoolArea",SqlDbType.VarChar,20); 
            if (_Entity.SchoolArea != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[25].Value = _Entity.SchoolArea;
			// The 9 is the size argument. Precision and scale are not set here.
			param[26] = new SqlParameter("@LocalPer",SqlDbType.Decimal,9); 
            if (_Entity.LocalPer != Constant.HelpConstant.DECIMAL_DEFAULT_VALUE) 
                param[26].Value = _Entity.LocalPer;
			param[27] = new SqlParameter("@OtherPer",SqlDbType.Decimal,9); 
            if (_Entity.OtherPer != Constant.HelpConstant.DECIMAL_DEFAULT_VALUE) 
                param[27].Value = _Entity.OtherPer;
			param[28] = new SqlParameter("@Distribute",SqlDbType.VarChar,200); 
            if (_Entity.Distribute != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[28].Value = _Entity.Distribute;
			param[29] = new SqlParameter("@LifeManage",SqlDbType.VarChar,2); 
            if (_Entity.LifeManage != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[29].Value = _Entity.LifeManage;
			param[30] = new SqlParameter("@Remark",SqlDbType.VarChar,1000); 
            if (_Entity.Remark != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[30].Value = _Entity.Remark;
			param[31] = new SqlParameter("@DataFrom",SqlDbType.VarChar,2); 
            if (_Entity.DataFrom != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[31].Value = _Entity.DataFrom;
			param[32] = new SqlParameter("@ConfirmMethod",SqlDbType.VarChar,2); 
            if (_Entity.ConfirmMethod != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[32].Value = _Entity.ConfirmMethod;
			param[33] = new SqlParameter("@Cooperation",SqlDbType.VarChar,2); 
            if (_Entity.Cooperation != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[33].Value = _Entity.Cooperation;
			param[34] = new SqlParameter("@Evaluation",SqlDbType.VarChar,2); 
            if (_Entity.Evaluation != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[34].Value = _Entity.Evaluation;
			param[35] = new SqlParameter("@JudgeIdea",SqlDbType.VarChar,500); 
            if (_Entity.JudgeIdea != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[35].Value = _Entity.JudgeIdea;
			param[36] = new SqlParameter("@ConfirmCharger",SqlDbType.VarChar,20); 
            if (_Entity.ConfirmCharger != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[36].Value = _Entity.ConfirmCharger;
			// The date fields are strings compared with DATETIME_DEFAULT_VALUE and sent as VarChar
			// text. Load fills them through ToString, so their format follows the current culture.
			param[37] = new SqlParameter("@ConfirmDt",SqlDbType.VarChar,40); 
            if (_Entity.ConfirmDt != Constant.HelpConstant.DATETIME_DEFAULT_VALUE) 
                param[37].Value = _Entity.ConfirmDt;
			param[38] = new SqlParameter("@FillformDt",SqlDbType.VarChar,40); 
            if (_Entity.FillformDt != Constant.HelpConstant.DATETIME_DEFAULT_VALUE) 
                param[38].Value = _Entity.FillformDt;
			param[39] = new SqlParameter("@LastEditBy",SqlDbType.VarChar,20); 
            if (_Entity.LastEditBy != Constant.HelpConstant.STRING_DEFAULT_VALUE) 
                param[39].Value = _Entity.LastEditBy;
			param[40] = new SqlParameter("@LastEditDt",SqlDbType.VarChar,40); 
            if (_Entity.LastEditDt != Constant.HelpConstant.DATETIME_DEFAULT_VALUE) 
                param[40].Value = _Entity.LastEditDt;
            
            return param;
        }

        private string GetSearchWhere(){
            // The fixed "1=1" lets every appended condition start with its logical operator. For
            // example, one numeric condition gives " WHERE 1=1  AND
            // isnull(TEACHERTOTAL,'')>12.50".
            return " WHERE 1=1 " + _SearchWhere;
        }
        #endregion
        
        /// <summary>
        /// ×Ö·û´®Ìí¼Ó²éÑ¯Ìõ¼þ
        /// </summary>
		public void AddSearchWhere(object objColumnName,string ColumnNameType,string ComparisonOperator,string strColumnValue,string LogicalOperator){
			// Single quotes are removed before the value is wrapped in quotes, so "O'Neil" is
			// compared as "ONeil". A null value throws here.
			strColumnValue=strColumnValue.Replace("'","");
			// A ColumnNameType matching none of the three constants adds nothing. The column is
			// always wrapped in isnull(...,'') so NULL columns compare as empty text.
			if (ColumnNameType==Constant.HelpConstant.COLUMNNAMETYPE_STRING){
				// The LIKE branch puts % after the value, so with a LIKE operator the condition
				// matches values that start with the text.
				if (ComparisonOperator==Constant.HelpConstant.COMPARE_LIKE){
					_SearchWhere =_SearchWhere + LogicalOperator + "isnull(" + System.Enum.GetName(typeof(DBColumnName), objColumnName)  + ",'')" + ComparisonOperator + "'" + strColumnValue + "%'";
				}else{
					// Unlike the date and numeric branches, an empty string value is not skipped
					// here and appends a comparison against ''.
					_SearchWhere =_SearchWhere + LogicalOperator + "isnull(" + System.Enum.GetName(typeof(DBColumnName), objColumnName)  + ",'')" + ComparisonOperator + "'" + strColumnValue + "'";
				}
			}else if (ColumnNameType==Constant.HelpConstant.COLUMNNAMETYPE_DATE){
				// An empty date value adds no condition. Any other text is quoted as is, without
				// being parsed as a date.
				if (strColumnValue!=""){ 
					_SearchWhere =_SearchWhere + LogicalOperator + "isnull(" + System.Enum.GetName(typeof(DBColumnName), objColumnName)  + ",'')" + ComparisonOperator + "'" + strColumnValue + "'";
				}
			}else if (ColumnNameType==Constant.HelpConstant.COLUMNNAMETYPE_NUMERIC){
                decimal numericValue;
                // Parsing uses the invariant culture with NumberStyles.Number, so " 1,234.5 "
                // becomes 1234.5 and is written back as "1234.5". Text that fails to parse adds no
                // condition and raises no error.
                if (strColumnValue != "" && decimal.TryParse(strColumnValue.Trim(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out numericValue)) { 
					_SearchWhere =_SearchWhere + LogicalOperator + "isnull(" + System.Enum.GetName(typeof(DBColumnName), objColumnName)  + ",'')" + ComparisonOperator + numericValue.ToString(System.Globalization.CultureInfo.InvariantCulture) ;
				}
			}
		}

        /// <summary>
        /// Ä¬ÈÏ°´ÕÕAND²éÑ¯Ìí¼Ó²éÑ¯Ìõ¼þ
        /// </summary>
		public void AddSearchWhere(object ColumnName,string ColumnNameType,string ComparisonOperator,string strColumnValue){
			// The default operator " AND " carries its own spaces so it stays separated from the
			// text on both sides.
			AddSearchWhere(ColumnName,ColumnNameType,ComparisonOperator,strColumnValue," AND ");
		}

        /// <summary>
        /// Ä¬ÈÏ°ÑÕñÌí¼Ó²éÑ¯Ìõ¼þ
        /// </summary>
		public void AddSearchWhere(string searchWhere){
            // Appends raw SQL text with the same " AND " default.
            AddSearchWhere(searchWhere," AND ");
		}
        
        /// <summary>
        /// °´Îª°Ñ²éÑ¯Ìõ¼þÓëÖ®Ç°µÄ²éÑ¯Ìõ¼þÌí¼Ó²éÑ¯Ìõ¼þ
        /// </summary>
        public void AddSearchWhere(string searchWhere,string LogicalOperator){
            // Whitespace-only text is ignored. A null argument throws at Trim. Otherwise the text
            // is appended exactly as given.
            if (searchWhere.Trim() != "") {
                _SearchWhere = _SearchWhere + LogicalOperator + searchWhere ;
            }
        }

		/// <summary>
		/// Selects with "ONE" and the "Sel" parameters, so the entity's set fields and any
		/// accumulated search text both filter the result. Only exactly one row fills the entity
		/// and returns true. Zero or several rows leave it untouched and return false.
		/// </summary>
		public bool Load() 
        {
			_TranType = "ONE";
			DataSet dst = Share.Data.SqlHelper.ExecuteDataset(Constant.HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolInfo_Sel_sp", GetstoredParams("Sel"));
            if (dst.Tables[0].Rows.Count == 1) {
                DataRow dr = dst.Tables[0].Rows[0];
				// Each DBNull column maps back to its default constant. A later save then sends
				// that field with no value instead of the sentinel.
				_Entity.ID=dr["ID"]==System.DBNull.Value?Constant.HelpConstant.INT_DEFAULT_VALUE:Convert.ToInt32(dr["ID"]);
				_Entity.SchoolNo=dr["SchoolNo"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["SchoolNo"].ToString();
				_Entity.SchoolName=dr["SchoolName"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["SchoolName"].ToString();
				_Entity.Address=dr["Address"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["Address"].ToString();
				_Entity.License=dr["License"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["License"].ToString();
				_Entity.OrganizeCode=dr["OrganizeCode"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["OrganizeCode"].ToString();
				_Entity.EnterpriseCode=dr["EnterpriseCode"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["EnterpriseCode"].ToString();
				_Entity.SchoolMaster=dr["SchoolMaster"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["SchoolMaster"].ToString();
				_Entity.MasterTel=dr["MasterTel"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["MasterTel"].ToString();
				_Entity.MasterMobile=dr["MasterMobile"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["MasterMobile"].ToString();
				_Entity.JobCharge=dr["JobCharge"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["JobCharge"].ToString();
				_Entity.ChargeTel=dr["ChargeTel"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["ChargeTel"].ToString();
				_Entity.ChargeMobile=dr["ChargeMobile"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["ChargeMobile"].ToString();
				_Entity.Website=dr["Website"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["Website"].ToString();
				_Entity.Postcode=dr["Postcode"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["Postcode"].ToString();
				_Entity.Email=dr["Email"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["Email"].ToString();
				_Entity.Priovince=dr["Priovince"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["Priovince"].ToString();
				_Entity.ShoolType=dr["ShoolType"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["ShoolType"].ToString();
				_Entity.ShoolLevel=dr["ShoolLevel"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["ShoolLevel"].ToString();
				_Entity.EducationType=dr["EducationType"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["EducationType"].ToString();
				_Entity.TeacherTotal=dr["TeacherTotal"]==System.DBNull.Value?Constant.HelpConstant.INT_DEFAULT_VALUE:Convert.ToInt32(dr["TeacherTotal"]);
				_Entity.WorkerTotal=dr["WorkerTotal"]==System.DBNull.Value?Constant.HelpConstant.INT_DEFAULT_VALUE:Convert.ToInt32(dr["WorkerTotal"]);
				_Entity.HightitleTotal=dr["HightitleTotal"]==System.DBNull.Value?Constant.HelpConstant.INT_DEFAULT_VALUE:Convert.ToInt32(dr["HightitleTotal"]);
				_Entity.MidtitleTotal=dr["MidtitleTotal"]==System.DBNull.Value?Constant.HelpConstant.INT_DEFAULT_VALUE:Convert.ToInt32(dr["MidtitleTotal"]);
				_Entity.SchoolArea=dr["SchoolArea"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["SchoolArea"].ToString();
				_Entity.LocalPer=dr["LocalPer"]==System.DBNull.Value?Constant.HelpConstant.DECIMAL_DEFAULT_VALUE:Convert.ToDecimal(dr["LocalPer"]);
				_Entity.OtherPer=dr["OtherPer"]==System.DBNull.Value?Constant.HelpConstant.DECIMAL_DEFAULT_VALUE:Convert.ToDecimal(dr["OtherPer"]);
				_Entity.Distribute=dr["Distribute"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["Distribute"].ToString();
				_Entity.LifeManage=dr["LifeManage"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["LifeManage"].ToString();
				_Entity.Remark=dr["Remark"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["Remark"].ToString();
				_Entity.DataFrom=dr["DataFrom"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["DataFrom"].ToString();
				_Entity.ConfirmMethod=dr["ConfirmMethod"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["ConfirmMethod"].ToString();
				_Entity.Cooperation=dr["Cooperation"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["Cooperation"].ToString();
				_Entity.Evaluation=dr["Evaluation"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["Evaluation"].ToString();
				_Entity.JudgeIdea=dr["JudgeIdea"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["JudgeIdea"].ToString();
				_Entity.ConfirmCharger=dr["ConfirmCharger"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["ConfirmCharger"].ToString();
				_Entity.ConfirmDt=dr["ConfirmDt"]==System.DBNull.Value?Constant.HelpConstant.DATETIME_DEFAULT_VALUE:dr["ConfirmDt"].ToString();
				_Entity.FillformDt=dr["FillformDt"]==System.DBNull.Value?Constant.HelpConstant.DATETIME_DEFAULT_VALUE:dr["FillformDt"].ToString();
				_Entity.LastEditBy=dr["LastEditBy"]==System.DBNull.Value?Constant.HelpConstant.STRING_DEFAULT_VALUE:dr["LastEditBy"].ToString();
				_Entity.LastEditDt=dr["LastEditDt"]==System.DBNull.Value?Constant.HelpConstant.DATETIME_DEFAULT_VALUE:dr["LastEditDt"].ToString();
                
                return true;
            }else {
                return false;
            }
		}

		/// <summary>
		/// Runs the same select as Load but only asks whether any row came back. Unlike Load, two
		/// or more matches also count as existing.
		/// </summary>
		private bool Exist() {
			_TranType = "ONE";
			SqlDataReader sqldr = Share.Data.SqlHelper.ExecuteReader(Constant.HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolInfo_Sel_sp", GetstoredParams("Sel"));
			if (sqldr.HasRows) {
				// The reader is closed on both branches before returning, because the method does
				// not hand it to its caller.
				sqldr.Close();
				return true;
			}else {
				sqldr.Close();
				return false;
			}
		}

		/// <summary>
		/// Returns an open reader over the search result. The caller owns it and must close it.
		/// </summary>
		public SqlDataReader GetDataReader() 
        {
			_TranType = "SEARCH";
			SqlDataReader sqldr = Share.Data.SqlHelper.ExecuteReader(Constant.HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolInfo_Sel_sp", GetstoredParams("Sel"));
			return sqldr;
		}

        /// <summary>
        /// Uses the same "SEARCH" branch as GetDataReader, but fills a DataSet instead of returning
        /// a live reader.
        /// </summary>
        public DataSet GetDataSet()
        {
            _TranType = "SEARCH";
            DataSet dst = Share.Data.SqlHelper.ExecuteDataset(Constant.HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolInfo_Sel_sp", GetstoredParams("Sel"));
            return dst;
        }
		
		/// <summary>
		/// Returns the procedure's scalar as text. Convert.ToString turns both null and DBNull into
		/// "", which Save reads as a failed insert.
		/// </summary>
		public String Insert() {
			_TranType ="INSERT";
            string rs = Convert.ToString(Share.Data.SqlHelper.ExecuteScalar(Constant.HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolInfo_Save_sp", GetstoredParams("Save")));
			return rs;
		}

		/// <summary>
		/// Any exception is swallowed and reported as false. True means only that the call did not
		/// throw, not that a row was removed.
		/// </summary>
		public bool Delete() {
			_TranType ="DELETE";
			try	{
				Share.Data.SqlHelper.ExecuteNonQuery(Constant.HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolInfo_Save_sp", GetstoredParams("Save"));
				return true;
			}
			catch{
				return false;
			}
		}

		/// <summary>
		/// Succeeds only when ExecuteNonQuery reports at least one affected row. A count of 0, or
		/// -1 when the procedure returns no row count, gives false.
		/// </summary>
		public bool Update() {
			_TranType = "UPDATE";
			int rs = Convert.ToInt32(Share.Data.SqlHelper.ExecuteNonQuery(Constant.HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolInfo_Save_sp", GetstoredParams("Save")));
			if (rs < 1) return false;
			return true;
		}

		/// <summary>
		/// Exist sets _TranType to "ONE" before Update or Insert overwrite it, so the order is
		/// safe. The choice depends on the current entity fields and any search text, because Exist
		/// filters on both.
		/// </summary>
		public bool Save() {
			if (Exist()) {
				return Update();
			}else {
				return (Insert().Length>0);
			}
		}
    }
}
