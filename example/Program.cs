/*
 * Runs the business-layer classes end to end. A filled SchoolInfo is inserted, and the run stops
 * unless its Entity reports success. The ID read from that Entity then links the SchoolReal row, a
 * second SchoolInfo loaded by that ID and the GetRatio call. A third SchoolInfo applies a LIKE
 * condition to the name column.
 */
using System;
using System.Collections;
using System.Data;
using Safe.Class.BusinessLogicLayer;
using Safe.Class.Constant;
using Safe.Class.DataAccessLayer;

namespace Safe.Class.Example
{
	/// <summary>
	/// 示例：保存学校和招生人数，再读回、检索并打印男女比例
	/// </summary>
	public class Program
	{
		public static void Main(string[] args)
		{
			SchoolInfo school = new SchoolInfo();
			school.Entity.SchoolName = "武汉市第一职业学校";
			school.Entity.Address = "武汉市江汉区";
			school.InsertDB();
			// Every later step keys on Entity.ID, so none of them runs after a failed insert.
			if (!school.Entity.IsSucceed)
			{
				Console.WriteLine("save failed: " + school.Entity.Message);
				return;
			}

			SchoolReal intake = new SchoolReal();
			intake.Entity.SchoolID = school.Entity.ID;
			intake.Entity.BoyTotal = 120;
			intake.Entity.GirlTotal = 80;
			intake.Save();

			SchoolInfo loaded = new SchoolInfo();
			loaded.Entity.ID = school.Entity.ID;
			loaded.Load();
			Console.WriteLine("loaded: " + loaded.Entity.SchoolName + ", " + loaded.Entity.Address);

			SchoolInfo search = new SchoolInfo();
			search.AddSearchWhere(SchoolInfoBase.DBColumnName.SCHOOLNAME, HelpConstant.COLUMNNAMETYPE_STRING, HelpConstant.COMPARE_LIKE, "武汉市");
			foreach (DataRow row in search.GetDataSet().Tables[0].Rows)
			{
				Console.WriteLine("found: " + row["ID"] + " " + row["SchoolName"]);
			}

			ArrayList ratio = new SchoolReal().GetRatio(school.Entity.ID.ToString());
			Console.WriteLine("total " + ratio[0] + ", boys:girls = " + ratio[1] + ":" + ratio[2]);
		}
	}
}
