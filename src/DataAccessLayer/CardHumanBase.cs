/*
 * Maps one CardHuman record between a CardHumanEntity and the stored procedures CardHuman_Sel_sp
 * and CardHuman_Save_sp through SqlHelper. Each data method first sets _TranType, then
 * GetstoredParams copies that code, every entity field and, for selects, the accumulated WHERE
 * text into a parameter array. Search filters are built up in _SearchWhere by the AddSearchWhere
 * overloads before GetDataSet or GetDataReader runs. Load, Exist, Update and Delete act on
 * whatever the entity currently holds. Save asks Exist first and then chooses Update or Insert.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Share.Data;
using Safe.Class.Constant;
using Safe.Class.DataAccessLayer;

namespace Safe.Class.DataAccessLayer 
{
	/// <summary>
	/// CardHumanBase base class for CardHuman
	/// </summary>
	public class CardHumanBase
	{
		/// <summary>
		/// Each data method overwrites this just before building parameters, so between calls it
		/// only reflects the last operation.
		/// </summary>
		private string _TranType;
		/// <summary>
		/// Nothing in this class clears this text, so conditions added earlier stay in every later
		/// select made on the same instance.
		/// </summary>
		private string	_SearchWhere;

        public CardHumanBase()
		{
            // The entity exists from construction so that GetstoredParams can read its fields
            // directly. Any entity later assigned through Entity must likewise be non-null.
            this._Entity = new CardHumanEntity();
		}
        
		/// <summary>
		/// Encapsulaton of Private string Member variableTranType 
		/// </summary>
		protected string TranType
		{
			get{return _TranType;}
			set{_TranType = value;} 
		}
 
		/// <summary>
		/// Encapsulaton of Private string Member variableSearchWhere 
		/// </summary>
		protected string SearchWhere
		{
			get{return _SearchWhere;}
			set{_SearchWhere = value;} 
		}
        //Entity property
        private CardHumanEntity _Entity;
        public CardHumanEntity Entity { 
            get { return _Entity;} 
            set { _Entity = value;} 
        }

	/// <summary>
	/// read the stored parameters.
	/// </summary>
	/// <returns>SqlParameter[]</returns>
	protected SqlParameter[] GetstoredParams(string SPType)
	{
		SqlParameter[] storedParams;
        // "Sel" yields 36 slots, the last carrying @SearchWhere. Any other value, such as "Save",
        // yields 35, so the save procedure receives no search text.
        if(SPType == "Sel")
        {
			storedParams = new SqlParameter[36];					
			storedParams[35] = new SqlParameter("@SearchWhere", SqlDbType.VarChar, 5000);
			storedParams[35].Value = this.GetSearchWhere();
        }
		else
		{          
			storedParams = new SqlParameter[35];					
		}
                    
        // Slots 0 to 34 are identical for both procedures and keep this fixed order.
        storedParams[0] = new SqlParameter("@TranType", SqlDbType.VarChar, 40);
        storedParams[0].Value = _TranType;
        storedParams[1] = new SqlParameter("@ID", SqlDbType.Int, 4);
        // A field still equal to its default leaves Value unset, so 0 or an empty string is not
        // passed as a value. Only fields holding something else carry data to the procedure.
        if(_Entity.ID != HelpConstant.INT_DEFAULT_VALUE) storedParams[1].Value = _Entity.ID;
        storedParams[2] = new SqlParameter("@Name", SqlDbType.VarChar, 20);
        if(_Entity.Name != HelpConstant.STRING_DEFAULT_VALUE) storedParams[2].Value = _Entity.Name;
        storedParams[3] = new SqlParameter("@Nation", SqlDbType.VarChar, 10);
        if(_Entity.Nation != HelpConstant.STRING_DEFAULT_VALUE) storedParams[3].Value = _Entity.Nation;
        storedParams[4] = new SqlParameter("@Sex", SqlDbType.VarChar, 2);
        if(_Entity.Sex != HelpConstant.STRING_DEFAULT_VALUE) storedParams[4].Value = _Entity.Sex;
        storedParams[5] = new SqlParameter("@Birth", SqlDbType.VarChar, 20);
        if(_Entity.Birth != HelpConstant.STRING_DEFAULT_VALUE) storedParams[5].Value = _Entity.Birth;
        storedParams[6] = new SqlParameter("@Native", SqlDbType.VarChar, 20);
        if(_Entity.Native != HelpConstant.STRING_DEFAULT_VALUE) storedParams[6].Value = _Entity.Native;
        storedParams[7] = new SqlParameter("@Address", SqlDbType.VarChar, 100);
        if(_Entity.Address != HelpConstant.STRING_DEFAULT_VALUE) storedParams[7].Value = _Entity.Address;
        storedParams[8] = new SqlParameter("@IDNo", SqlDbType.VarChar, 20);
        if(_Entity.IDNo != HelpConstant.STRING_DEFAULT_VALUE) storedParams[8].Value = _Entity.IDNo;
        storedParams[9] = new SqlParameter("@Married", SqlDbType.VarChar, 50);
        if(_Entity.Married != HelpConstant.STRING_DEFAULT_VALUE) storedParams[9].Value = _Entity.Married;
        storedParams[10] = new SqlParameter("@Degree", SqlDbType.VarChar, 50);
        if(_Entity.Degree != HelpConstant.STRING_DEFAULT_VALUE) storedParams[10].Value = _Entity.Degree;
        storedParams[11] = new SqlParameter("@Visage", SqlDbType.VarChar, 50);
        if(_Entity.Visage != HelpConstant.STRING_DEFAULT_VALUE) storedParams[11].Value = _Entity.Visage;
        storedParams[12] = new SqlParameter("@Depart", SqlDbType.VarChar, 50);
        if(_Entity.Depart != HelpConstant.STRING_DEFAULT_VALUE) storedParams[12].Value = _Entity.Depart;
        storedParams[13] = new SqlParameter("@PS", SqlDbType.VarChar, 50);
        if(_Entity.PS != HelpConstant.STRING_DEFAULT_VALUE) storedParams[13].Value = _Entity.PS;
        storedParams[14] = new SqlParameter("@Onhand", SqlDbType.VarChar, 40);
        // Date-like fields are compared with "1900-01-01" rather than "". That date means unset
        // here, while an empty string is sent as a value.
        if(_Entity.Onhand != HelpConstant.DATETIME_DEFAULT_VALUE) storedParams[14].Value = _Entity.Onhand;
        storedParams[15] = new SqlParameter("@Phone", SqlDbType.VarChar, 100);
        if(_Entity.Phone != HelpConstant.STRING_DEFAULT_VALUE) storedParams[15].Value = _Entity.Phone;
        storedParams[16] = new SqlParameter("@Cell", SqlDbType.VarChar, 50);
        if(_Entity.Cell != HelpConstant.STRING_DEFAULT_VALUE) storedParams[16].Value = _Entity.Cell;
        storedParams[17] = new SqlParameter("@Email", SqlDbType.VarChar, 50);
        if(_Entity.Email != HelpConstant.STRING_DEFAULT_VALUE) storedParams[17].Value = _Entity.Email;
        storedParams[18] = new SqlParameter("@Exper", SqlDbType.VarChar, 50);
        if(_Entity.Exper != HelpConstant.STRING_DEFAULT_VALUE) storedParams[18].Value = _Entity.Exper;
        storedParams[19] = new SqlParameter("@Education", SqlDbType.VarChar, 50);
        if(_Entity.Education != HelpConstant.STRING_DEFAULT_VALUE) storedParams[19].Value = _Entity.Education;
        storedParams[20] = new SqlParameter("@Home", SqlDbType.VarChar, 50);
        if(_Entity.Home != HelpConstant.STRING_DEFAULT_VALUE) storedParams[20].Value = _Entity.Home;
        storedParams[21] = new SqlParameter("@ContactPerson", SqlDbType.VarChar, 50);
        if(_Entity.ContactPerson != HelpConstant.STRING_DEFAULT_VALUE) storedParams[21].Value = _Entity.ContactPerson;
        storedParams[22] = new SqlParameter("@ContactPhone", SqlDbType.VarChar, 50);
        if(_Entity.ContactPhone != HelpConstant.STRING_DEFAULT_VALUE) storedParams[22].Value = _Entity.ContactPhone;
        storedParams[23] = new SqlParameter("@Photo", SqlDbType.VarChar, 100);
        if(_Entity.Photo != HelpConstant.STRING_DEFAULT_VALUE) storedParams[23].Value = _Entity.Photo;
        storedParams[24] = new SqlParameter("@IDImage", SqlDbType.VarChar, 100);
        if(_Entity.IDImage != HelpConstant.STRING_DEFAULT_VALUE) storedParams[24].Value = _Entity.IDImage;
        storedParams[25] = new SqlParameter("@CarImage", SqlDbType.VarChar, 100);
        if(_Entity.CarImage != HelpConstant.STRING_DEFAULT_VALUE) storedParams[25].Value = _Entity.CarImage;
        storedParams[26] = new SqlParameter("@HeadImage", SqlDbType.VarChar, 100);
        if(_Entity.HeadImage != HelpConstant.STRING_DEFAULT_VALUE) storedParams[26].Value = _Entity.HeadImage;
        storedParams[27] = new SqlParameter("@DriverImage", SqlDbType.VarChar, 100);
        if(_Entity.DriverImage != HelpConstant.STRING_DEFAULT_VALUE) storedParams[27].Value = _Entity.DriverImage;
        storedParams[28] = new SqlParameter("@Love", SqlDbType.VarChar, 50);
        if(_Entity.Love != HelpConstant.STRING_DEFAULT_VALUE) storedParams[28].Value = _Entity.Love;
        storedParams[29] = new SqlParameter("@College", SqlDbType.VarChar, 50);
        if(_Entity.College != HelpConstant.STRING_DEFAULT_VALUE) storedParams[29].Value = _Entity.College;
        storedParams[30] = new SqlParameter("@InTime", SqlDbType.VarChar, 40);
        if(_Entity.InTime != HelpConstant.DATETIME_DEFAULT_VALUE) storedParams[30].Value = _Entity.InTime;
        storedParams[31] = new SqlParameter("@ImportTime", SqlDbType.VarChar, 40);
        if(_Entity.ImportTime != HelpConstant.DATETIME_DEFAULT_VALUE) storedParams[31].Value = _Entity.ImportTime;
        storedParams[32] = new SqlParameter("@LastEditBy", SqlDbType.VarChar, 20);
        if(_Entity.LastEditBy != HelpConstant.STRING_DEFAULT_VALUE) storedParams[32].Value = _Entity.LastEditBy;
        storedParams[33] = new SqlParameter("@LastEditDt", SqlDbType.VarChar, 40);
        if(_Entity.LastEditDt != HelpConstant.DATETIME_DEFAULT_VALUE) storedParams[33].Value = _Entity.LastEditDt;
        storedParams[34] = new SqlParameter("@carid", SqlDbType.VarChar, 40);
        if(_Entity.CarID != HelpConstant.STRING_DEFAULT_VALUE) storedParams[34].Value = _Entity.CarID;
        return storedParams;
	}
	 
	/// <summary>
	/// create the sql string of search condition
	/// </summary>
	/// <returns>string</returns>
	private string GetSearchWhere()
	{		
		// "1=1" keeps the clause valid when nothing was added and lets each condition begin with
		// its logical operator. With no filters the result is " WHERE 1=1 ". After one LIKE on
		// NAME for "Li" it is " WHERE 1=1  AND isnull(NAME,'') LIKE 'Li%'".
		return " WHERE 1=1 " + _SearchWhere;
	}


    //columnname of the dataset
    public enum DBColumnName{
		ID,
		NAME,
		NATION,
		SEX,
		BIRTH,
		NATIVE,
		ADDRESS,
		IDNO,
		MARRIED,
		DEGREE,
		VISAGE,
		DEPART,
		PS,
		ONHAND,
		PHONE,
		CELL,
		EMAIL,
		EXPER,
		EDUCATION,
		HOME,
		CONTACTPERSON,
		CONTACTPHONE,
		PHOTO,
		IDIMAGE,
		CARIMAGE,
		HEADIMAGE,
		DRIVERIMAGE,
		LOVE,
		COLLEGE,
		INTIME,
		IMPORTTIME,
		LASTEDITBY,
		LASTEDITDT,
    }

/// <summary>
	/// create search string
	/// </summary>
	/// <returns>void</returns>         
	public void AddSearchWhere(object objColumnName, string ColumnNameType, string ComparisonOperator, string strColumnValue, string LogicalOperator)
	{
        // Every single quote is removed because the value is placed directly inside quoted
        // literals below, so "O'Neil" becomes "ONeil". A null value throws here.
        strColumnValue = strColumnValue.Replace("'", "");
        // Any type other than the three handled below, COLUMNNAMETYPE_NText included, adds no
        // condition.
        if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_STRING)
        {
            if (ComparisonOperator == HelpConstant.COMPARE_LIKE)
            {
                // Only a trailing % is added, giving a prefix match: NAME, LIKE, "Li" appends "
                // AND isnull(NAME,'') LIKE 'Li%'". isnull makes NULL columns compare as empty
                // strings.
                _SearchWhere += LogicalOperator + "isnull(" + System.Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "%'";
            }
            else
            {
                _SearchWhere += LogicalOperator + "isnull(" + System.Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "'";
            }
        }
        else if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_DATE)
        {
            // An empty date adds nothing rather than comparing the column with ''.
            if (strColumnValue != "")
            {
                _SearchWhere += LogicalOperator + "isnull(" + System.Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + "'" + strColumnValue + "'";               
            }
        }
        else if (ColumnNameType == HelpConstant.COLUMNNAMETYPE_NUMERIC)
        {
            decimal numericValue;
            // Numbers are appended unquoted, so they must parse as decimal under invariant culture
            // with NumberStyles.Float. "12.5" passes, while "12,5" or "abc" adds nothing. The
            // original text, not the parsed value, is what gets appended.
            if (strColumnValue != "" && decimal.TryParse(strColumnValue, NumberStyles.Float, CultureInfo.InvariantCulture, out numericValue))
            {
                _SearchWhere += LogicalOperator + "isnull(" + System.Enum.GetName(typeof(DBColumnName), objColumnName) + ",'')" + ComparisonOperator + strColumnValue;
            }
        }

    }

    
    /// <summary>
	/// create search string
	/// </summary>
	/// <returns>void</returns>         
	public void AddSearchWhere(object ColumnName, string ColumnNameType , string ComparisonOperator, string strColumnValue)
	{
        // Uses the same " AND " text as HelpConstant.LOGICAL_AND.
        this.AddSearchWhere(ColumnName, ColumnNameType , ComparisonOperator, strColumnValue, " AND ");
    }

 /// <summary>
	/// create search string
	/// </summary>
	/// <returns>void</returns>         
	public void AddSearchWhere(string searchWhere )
	{
        this.AddSearchWhere(searchWhere, " AND ");
    }

    /// <summary>
	/// create search string
	/// </summary>
	/// <returns>void</returns>         
	public void AddSearchWhere(string searchWhere, string LogicalOperator)
	{        
        // Blank or whitespace-only fragments are skipped. Others are appended exactly as given,
        // with no quote removal, and a null fragment throws.
        if(searchWhere.Trim() != "")
        {
            _SearchWhere += LogicalOperator + searchWhere;
        }
    }

#region Load
		/// <summary>
		/// Load data from database
		/// </summary>
		public bool Load()
		{
           

			// Exactly one matching row is required. Zero or several rows return false and leave
			// the entity unchanged.
			_TranType = HelpConstant.GetOne;
			DataSet ds = SqlHelper.ExecuteDataset(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "CardHuman_Sel_sp", this.GetstoredParams("Sel"));
            
			if(ds.Tables[0].Rows.Count != 1) return false;
			
			DataRow dr = ds.Tables[0].Rows[0];

            // Each NULL column maps to its default constant, so a NULL date becomes "1900-01-01",
            // which GetstoredParams later treats as unset again.
            _Entity.ID = dr["ID"] == DBNull.Value ? HelpConstant.INT_DEFAULT_VALUE : System.Convert.ToInt32(dr["ID"]);
            _Entity.Name = dr["Name"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Name"].ToString();
            _Entity.Nation = dr["Nation"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Nation"].ToString();
            _Entity.Sex = dr["Sex"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Sex"].ToString();
            _Entity.Birth = dr["Birth"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Birth"].ToString();
            _Entity.Native = dr["Native"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Native"].ToString();
            _Entity.Address = dr["Address"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Address"].ToString();
            _Entity.IDNo = dr["IDNo"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["IDNo"].ToString();
            _Entity.Married = dr["Married"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Married"].ToString();
            _Entity.Degree = dr["Degree"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Degree"].ToString();
            _Entity.Visage = dr["Visage"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Visage"].ToString();
            _Entity.Depart = dr["Depart"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Depart"].ToString();
            _Entity.PS = dr["PS"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["PS"].ToString();
            _Entity.Onhand = dr["Onhand"] == DBNull.Value ? HelpConstant.DATETIME_DEFAULT_VALUE : dr["Onhand"].ToString();
            _Entity.Phone = dr["Phone"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Phone"].ToString();
            _Entity.Cell = dr["Cell"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Cell"].ToString();
            _Entity.Email = dr["Email"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Email"].ToString();
            _Entity.Exper = dr["Exper"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Exper"].ToString();
            _Entity.Education = dr["Education"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Education"].ToString();
            _Entity.Home = dr["Home"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Home"].ToString();
            _Entity.ContactPerson = dr["ContactPerson"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["ContactPerson"].ToString();
            _Entity.ContactPhone = dr["ContactPhone"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["ContactPhone"].ToString();
            _Entity.Photo = dr["Photo"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Photo"].ToString();
            _Entity.IDImage = dr["IDImage"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["IDImage"].ToString();
            _Entity.CarImage = dr["CarImage"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["CarImage"].ToString();
            _Entity.HeadImage = dr["HeadImage"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["HeadImage"].ToString();
            _Entity.DriverImage = dr["DriverImage"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["DriverImage"].ToString();
            _Entity.Love = dr["Love"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["Love"].ToString();
            _Entity.College = dr["College"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["College"].ToString();
            _Entity.InTime = dr["InTime"] == DBNull.Value ? HelpConstant.DATETIME_DEFAULT_VALUE : dr["InTime"].ToString();
            _Entity.ImportTime = dr["ImportTime"] == DBNull.Value ? HelpConstant.DATETIME_DEFAULT_VALUE : dr["ImportTime"].ToString();
            _Entity.LastEditBy = dr["LastEditBy"] == DBNull.Value ? HelpConstant.STRING_DEFAULT_VALUE : dr["LastEditBy"].ToString();
            _Entity.LastEditDt = dr["LastEditDt"] == DBNull.Value ? HelpConstant.DATETIME_DEFAULT_VALUE : dr["LastEditDt"].ToString();
        
            return true;
		}


		/// <summary>
		/// Check Exist
		/// </summary>
		private bool Exist()
		{
			_TranType = HelpConstant.GetOne;
			// This is the same single-record select Load uses, but only the presence of any row
			// matters. The reader is closed on both branches before returning.
			SqlDataReader dr = SqlHelper.ExecuteReader(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "CardHuman_Sel_sp", this.GetstoredParams("Sel"));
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
		/// return the search result of datareader
		/// </summary>
		/// <returns>SqlDataReader</returns>  
		public SqlDataReader GetDataReader()
		{
			// Uses the accumulated _SearchWhere. The caller owns the returned reader and must
			// close it.
			_TranType = HelpConstant.GetSearchResult;
            SqlDataReader dr = SqlHelper.ExecuteReader(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "CardHuman_Sel_sp", this.GetstoredParams("Sel"));
			return dr;
		}		

		/// <summary>
		/// return the search result of dataset
		/// </summary>
		/// <returns>DataSet</returns>  
		public DataSet GetDataSet()
		{
            // Same query as GetDataReader, but the results are fully read into a DataSet.
            _TranType = HelpConstant.GetSearchResult;
            DataSet   ds = SqlHelper.ExecuteDataset(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "CardHuman_Sel_sp", this.GetstoredParams("Sel"));
            
			return ds;
		}		

#endregion
#region Data method
		/// <summary>
		///  insert the data
		/// </summary>
		/// <returns>string</returns> 
		public string Insert()
		{
			_TranType = "INSERT";
            // Convert.ToString turns a null scalar into "", which Save reads as failure through
            // the Length check.
            string result = System.Convert.ToString(SqlHelper.ExecuteScalar(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "CardHuman_Save_sp", this.GetstoredParams("Save")));            
            return result;
        }
        public bool Delete()
        {
            _TranType = HelpConstant.Delete;
            // Any exception is swallowed and reported as false. On success the affected-row count
            // is not checked.
            try
            {
                SqlHelper.ExecuteNonQuery(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "CardHuman_Save_sp", this.GetstoredParams("Save"));              
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        ///  modify the data
        /// </summary>
        /// <returns>bool</returns> 
        public bool Update()
		{
			_TranType = HelpConstant.Update;
            // ExecuteNonQuery returns the affected-row count. Anything below 1 gives false,
            // including 0 and the -1 returned when the procedure suppresses counts.
            int result = System.Convert.ToInt32(SqlHelper.ExecuteNonQuery(HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "CardHuman_Save_sp", this.GetstoredParams("Save")));
            if (result < 1) return false;
            return true;
		}
	
        public bool Save()
        {
            // Existence is judged by selecting with the entity's current fields. Exist overwrites
            // _TranType, and Update or Insert then sets its own.
            if (Exist())
                return Update();
            else
                return (Insert()).Length > 0;
        }

#endregion   

}
}
