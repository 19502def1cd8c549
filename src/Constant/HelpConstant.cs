/*
 * Holds application-wide constants shared by the data-access classes. These are the connection
 * string and Notes settings read from appSettings, the operation codes sent as @TranType, the SQL
 * operator and column-type tokens used to build search conditions, the default values that mark an
 * entity field as unset, and UI image paths. The config-backed fields are static readonly, so they
 * are read once, when the type is first used.
 */
using System.Xml.Xsl;
using System.Configuration;
using System.Web;
using System.Web.Caching;

namespace Safe.Class.Constant
{
    public class HelpConstant : System.Web.UI.Page
    {
        public HelpConstant()
        {
        }
        /// <summary>
        /// Null if the "ConnectString" key is absent. Every SqlHelper call in CardHumanBase passes
        /// this value.
        /// </summary>
        public static readonly string DBCONN_STRING = ConfigurationSettings.AppSettings["ConnectString"];

        public static readonly string GetOne = "ONE";
        public static readonly string GetAll = "ALL";
        public static readonly string GetSearchResult = "SEARCH";
        public static readonly string Insert = "Insert"; 
        public static readonly string Update = "UPDATE";
        public static readonly string Delete = "DELETE";

        public static readonly string COMPARE_EQUAL = "="; //等於
        public static readonly string COMPARE_NOTEQUALl = "<>"; //不等於                       
        public static readonly string COMPARE_GREATER = ">"; //大於       
        public static readonly string COMPARE_LSEE = "<"; //小於       
        public static readonly string COMPARE_GREATEROREqual = ">="; //大於等於       
        public static readonly string COMPARE_LESSOREqual = "<="; //小於等於 
        /// <summary>
        /// The spaces are needed because AddSearchWhere concatenates these directly between the
        /// isnull(...) expression and a quoted value, so the keyword would otherwise run into its
        /// neighbours.
        /// </summary>
        public static readonly string COMPARE_LIKE = " LIKE "; //類似  
        public static readonly string COMPARE_IN = " IN "; // 子查詢

        public static readonly string LOGICAL_AND = " AND "; //and  
        public static readonly string LOGICAL_OR = " OR "; //or
    
        /// <summary>
        /// AddSearchWhere matches these by exact string equality, spaces included, so callers must
        /// pass these fields rather than retyped text.
        /// </summary>
        public static readonly string COLUMNNAMETYPE_STRING = " STRING ";
        public static readonly string COLUMNNAMETYPE_NUMERIC = " NUMERIC ";
        public static readonly string COLUMNNAMETYPE_DATE = " DATE ";
        public static readonly string COLUMNNAMETYPE_NText = "NText";

        //文本數值預設值
        public static readonly string STRING_DEFAULT_VALUE = "";
        //整數數值預設值
        public static readonly int INT_DEFAULT_VALUE = 0;
        //小數數值預設值
        public static readonly decimal DECIMAL_DEFAULT_VALUE = 0;
        //bool數值預設值
        public static readonly bool BIT_DEFAULT_VALUE = false;
        //日期數值預設值
        public static readonly string DATETIME_DEFAULT_VALUE = "1900-01-01";
        //雙精度數值預設值
        public static readonly double DOUBLE_DEFAULT_VALUE = 0;

        //域服务器三项
        public static readonly string NotesServer = ConfigurationSettings.AppSettings["NotesServer"];
        public static readonly string NotesFile = ConfigurationSettings.AppSettings["NotesFile"];
        public static readonly string NotesPassword = ConfigurationSettings.AppSettings["NotesPassword"];

        public static readonly string sqlchecked = "../images/SQL_Black.bmp";
        public static string sqlunchecked = "../images/SQL_UnChecked.bmp";

        public static string defaultString = "---Select---";
      
    }
}
