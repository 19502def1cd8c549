/*
 * Declares SchoolAttach as a subclass of SchoolAttachBase that adds nothing except a parameterless
 * constructor, so its behaviour is whatever the base class provides.
 */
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
using CommClass;

namespace Safe.Class.BusinessLogicLayer
{
    //+-------------------+
    //| 資料存取物件註解~ |
    //+-------------------+
    public class SchoolAttach : SchoolAttachBase
    {
        public SchoolAttach()
        {
        }


    }
}
