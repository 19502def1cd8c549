/*
 * Reads one school's boy, girl and overall totals from a stored procedure and returns the total
 * text followed by the boy-to-girl ratio. The ratio is reduced by the two counts' greatest common
 * divisor, which GetMax computes with Euclid's algorithm.
 */
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Safe.Class.Constant;
using Safe.Class.DataAccessLayer;
using Share.Data;
namespace Safe.Class.BusinessLogicLayer
{
	/// <summary>
	/// Summary description for SchoolReal.
	/// </summary>
	public class SchoolReal:SchoolRealBase
	{
		public SchoolReal()
		{
              
		}
		public ArrayList GetRatio(string schoolid)
		{
			ArrayList List=new ArrayList();
			int BoyTotal=0;
			int GirlTotal=0;
			Entity.SchoolID=int.Parse(schoolid);
			SqlParameter[] myPara =
			{
				new SqlParameter("@TranType","Total"),
				new SqlParameter("@SchoolID",schoolid)
			};
			SqlDataReader dr=SqlHelper.ExecuteReader(HelpConstant.DBCONN_STRING,CommandType.StoredProcedure,"SchoolReal_Sel_sp",myPara);
			try
			{
				if(dr.Read())
				{
					BoyTotal=int.Parse(dr["BoyTotal"].ToString());
					GirlTotal=int.Parse(dr["GirlTotal"].ToString());
					List.Add(dr["Total"].ToString());
				}
			}
			finally
			{
				dr.Close();
			}
			// This step runs only when boys are counted, so the divisor is never zero. For
			// example, 12 and 8 give 3 and 2, while 12 and 0 give 1 and 0 because GetMax returns u
			// when v is 0. With no boys, or no row read, the list holds only the total or nothing.
			if(BoyTotal!=0)
			{
				int max=GetMax(BoyTotal,GirlTotal);
				List.Add(BoyTotal/max);
				List.Add(GirlTotal/max);
			}
			return List;
		}
		public int GetMax(int u,int v)
		{
			int x;
			if(v>u)
			{
				x=u;
				u=v;
				v=x;
			}
			if(v==0)
			{
				return u;
			}
			while((x=u%v)!=0)
			{
				u=v;
				v=x;
			}
			return v;
		}
	}
}
