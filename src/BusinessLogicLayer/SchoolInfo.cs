/*
 * Extends the school-info data access base with a school-name lookup and an insert that records
 * its outcome on the shared Entity instead of throwing. Both set TranType first, because
 * GetstoredParams copies it into @TranType.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Safe.Class.DataAccessLayer;
namespace Safe.Class.BusinessLogicLayer
{
	public class SchoolInfo : Safe.Class.DataAccessLayer.SchoolInfoBase
	{
		public SchoolInfo() {
		}

        public DataSet GetSchoolName()
        {
            // "FillSchoolName" is not "Sel", so GetstoredParams builds the 41-parameter array
            // without @SearchWhere.
            TranType = "FillSchoolName";
            DataSet dst = Share.Data.SqlHelper.ExecuteDataset(Constant.HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolInfo_Sel_sp", GetstoredParams("FillSchoolName"));
            return dst;
        }
		public void InsertDB() {
			TranType ="INSERT";
			try	{
                Object obj = Share.Data.SqlHelper.ExecuteScalar(Constant.HelpConstant.DBCONN_STRING, CommandType.StoredProcedure, "SchoolInfo_Save_sp", GetstoredParams("Save"));
				// A DBNull scalar leaves Entity.ID unchanged. Any other value must parse as an
				// int, and a parse failure falls into the catch below.
				if (obj!=System.DBNull.Value) {
					Entity.ID = int.Parse(obj.ToString());
				}
				Entity.IsSucceed = true;
			}
			catch (System.Exception e) {
				Entity.IsSucceed=false;
				Entity.Message=e.Message;
			}
		}
	}
}
