/*
 * Runs SchoolInfo through insert, load, update, search and delete against the database, including
 * its reader and name-list queries. InsertDB reports its outcome on the entity through IsSucceed
 * and Message, while Load, Save, Update and Delete return booleans. NewSchool fills a fixed set of
 * fields so loads can be compared against them. It leaves WorkerTotal and FillformDt unset, which
 * shows what unset fields load as.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Safe.Class.BusinessLogicLayer;
using Safe.Class.Constant;
using Safe.Class.DataAccessLayer;
using Xunit;

namespace Safe.Class.Tests
{
	// School records through SchoolInfo, the SQL Server stand-in and PostgreSQL
	public class SchoolInfoTests
	{
		private static SchoolInfo NewSchool(string name)
		{
			SchoolInfo school = new SchoolInfo();
			school.Entity.SchoolName = name;
			school.Entity.Address = "湖北省武汉市洪山区珞瑜路1号";
			// SchoolNo depends only on the name's length, so different schools can share it.
			school.Entity.SchoolNo = "S-" + name.Length;
			school.Entity.TeacherTotal = 120;
			school.Entity.LocalPer = 12.5m;
			school.Entity.ConfirmDt = "2024-03-05";
			return school;
		}

		[Fact]
		public void InsertLoadSaveAndDelete()
		{
			SchoolInfo school = NewSchool("武汉第一中学");
			school.InsertDB();
			// The message is shown only if the insert failed; a successful InsertDB sets the
			// entity's ID.
			Assert.True(school.Entity.IsSucceed, school.Entity.Message);
			Assert.True(school.Entity.ID > 0);

			SchoolInfo loaded = new SchoolInfo();
			loaded.Entity.ID = school.Entity.ID;
			Assert.True(loaded.Load());
			Assert.Equal("武汉第一中学", loaded.Entity.SchoolName);
			Assert.Equal("湖北省武汉市洪山区珞瑜路1号", loaded.Entity.Address);
			Assert.Equal(120, loaded.Entity.TeacherTotal);
			Assert.Equal(0, loaded.Entity.WorkerTotal);
			Assert.Equal(12.5m, loaded.Entity.LocalPer);
			Assert.Equal("2024-03-05", loaded.Entity.ConfirmDt);
			// Unset fields load as 0 and as the default date constant rather than as null.
			Assert.Equal(HelpConstant.DATETIME_DEFAULT_VALUE, loaded.Entity.FillformDt);

			loaded.Entity.SchoolName = "武汉第二中学";
			Assert.True(loaded.Save());
			SchoolInfo again = new SchoolInfo();
			again.Entity.ID = school.Entity.ID;
			Assert.True(again.Load());
			Assert.Equal("武汉第二中学", again.Entity.SchoolName);

			SchoolInfo added = NewSchool("新建学校");
			// Save on an entity without an ID inserts, and the search by name then finds it once.
			Assert.True(added.Save());
			SchoolInfo found = new SchoolInfo();
			found.AddSearchWhere(SchoolInfoBase.DBColumnName.SCHOOLNAME, HelpConstant.COLUMNNAMETYPE_STRING, HelpConstant.COMPARE_EQUAL, "新建学校");
			Assert.Equal(1, found.GetDataSet().Tables[0].Rows.Count);

			Assert.True(again.Delete());
			Assert.False(again.Load());
		}

		[Fact]
		public void AddSearchWhereSelectsWhatItsConditionsMean()
		{
			SchoolInfo a = NewSchool("检索甲校");
			a.Entity.TeacherTotal = 31;
			a.InsertDB();
			SchoolInfo b = NewSchool("检索乙校");
			b.Entity.TeacherTotal = 32;
			b.InsertDB();

			SchoolInfo like = new SchoolInfo();
			like.AddSearchWhere(SchoolInfoBase.DBColumnName.SCHOOLNAME, HelpConstant.COLUMNNAMETYPE_STRING, HelpConstant.COMPARE_LIKE, "检索");
			Assert.Equal(2, like.GetDataSet().Tables[0].Rows.Count);

			SchoolInfo numericOr = new SchoolInfo();
			numericOr.AddSearchWhere(SchoolInfoBase.DBColumnName.TEACHERTOTAL, HelpConstant.COLUMNNAMETYPE_NUMERIC, HelpConstant.COMPARE_EQUAL, "31");
			numericOr.AddSearchWhere(SchoolInfoBase.DBColumnName.TEACHERTOTAL, HelpConstant.COLUMNNAMETYPE_NUMERIC, HelpConstant.COMPARE_EQUAL, "32", HelpConstant.LOGICAL_OR);
			// With LOGICAL_OR, the second condition joins the first by OR. The two-row count shows
			// that 3x and the empty date add no condition.
			numericOr.AddSearchWhere(SchoolInfoBase.DBColumnName.TEACHERTOTAL, HelpConstant.COLUMNNAMETYPE_NUMERIC, HelpConstant.COMPARE_EQUAL, "3x");
			numericOr.AddSearchWhere(SchoolInfoBase.DBColumnName.CONFIRMDT, HelpConstant.COLUMNNAMETYPE_DATE, HelpConstant.COMPARE_EQUAL, "");
			DataTable rows = numericOr.GetDataSet().Tables[0];
			Assert.Equal(2, rows.Rows.Count);

			SchoolInfo reader = new SchoolInfo();
			reader.AddSearchWhere(SchoolInfoBase.DBColumnName.TEACHERTOTAL, HelpConstant.COLUMNNAMETYPE_NUMERIC, HelpConstant.COMPARE_EQUAL, "32");
			reader.AddSearchWhere(SchoolInfoBase.DBColumnName.SCHOOLNAME, HelpConstant.COLUMNNAMETYPE_STRING, HelpConstant.COMPARE_LIKE, "检索");
			// GetDataReader returns an open SqlDataReader that the using block disposes, and only
			// the second school matches both conditions.
			using (SqlDataReader dr = reader.GetDataReader())
			{
				Assert.True(dr.Read());
				Assert.Equal("检索乙校", dr["SchoolName"]);
				Assert.False(dr.Read());
			}

			DataTable names = new SchoolInfo().GetSchoolName().Tables[0];
			// GetSchoolName returns rows with ID and SchoolName columns, one per school.
			Assert.Contains(names.Select("ID = " + b.Entity.ID), r => (string)r["SchoolName"] == "检索乙校");
		}

		[Fact]
		public void FailuresAreReported()
		{
			SchoolInfo missing = NewSchool("不存在");
			missing.Entity.ID = 987654;
			// Update on an id with no row returns false.
			Assert.False(missing.Update());

			// LocalPer's column is decimal(18,2): 10^17 does not fit in it
			SchoolInfo tooLong = NewSchool("超长比例");
			// decimal(18,2) leaves 16 digits before the point, and this value has 18.
			tooLong.Entity.LocalPer = 100000000000000000m;
			tooLong.InsertDB();
			// InsertDB reports the overflow on the entity instead of throwing, and the search
			// below shows no row was kept.
			Assert.False(tooLong.Entity.IsSucceed);
			Assert.Contains("overflow", tooLong.Entity.Message);
			SchoolInfo none = new SchoolInfo();
			none.AddSearchWhere(SchoolInfoBase.DBColumnName.SCHOOLNAME, HelpConstant.COLUMNNAMETYPE_STRING, HelpConstant.COMPARE_EQUAL, "超长比例");
			Assert.Equal(0, none.GetDataSet().Tables[0].Rows.Count);
		}
	}
}
