/*
 * Extends SchoolLeaderBase with UpdateSchoolLeader, an update that returns the save procedure's
 * scalar result as text instead of the base Update's row-count check.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Safe.Class.DataAccessLayer;
using Safe.Class.Constant;
using Share.Data;

namespace Safe.Class.BusinessLogicLayer
{
    //+-------------------+
    //| 資料存取物件註解~ |
    //+-------------------+
    public class SchoolLeader : SchoolLeaderBase
    {
        public SchoolLeader()
        {
        }


        //+------------------------+
        //| 資料存取方法 註解~     |
        //+------------------------+
        public string UpdateSchoolLeader()
        {
            string id = "";
            // TranType has to be set before GetstoredParams runs, because the parameter builder
            // reads it into @TranType at build time.
            TranType = "UPDATE";
            // "UPDATE" is not "Sel", so this builds the nine-parameter array with no @SearchWhere.
            object objID = SqlHelper.ExecuteScalar(HelpConstant.DBCONN_STRING,  CommandType.StoredProcedure, "SchoolLeader_Save_sp", GetstoredParams("UPDATE"));
            // ExecuteScalar gives null when the procedure returns no rows, and the method then
            // returns an empty string; a DBNull result also becomes empty through ToString.
            if (objID != null)
            {
                id = objID.ToString();
            }
            return id;
        }



    }
}
