/*
 * Runs the same round trip over each record class. Save on a fresh entity inserts, and Insert
 * returns the new id as a string. AddSearchWhere conditions narrow GetDataSet, and Load fills
 * Entity from the ID and reports whether the row exists. Save on a loaded entity updates it, and
 * Delete removes the row so a later Load returns false. The last two tests pin how numeric
 * conditions treat values that are not plain numbers.
 */
using System.Collections;
using System.Data;
using Safe.Class.BusinessLogicLayer;
using Safe.Class.Constant;
using Safe.Class.DataAccessLayer;
using Xunit;

namespace Safe.Class.Tests
{
	// Each record class saves two records, loads one, finds one, saves it changed, deletes it
	public class RecordTests
	{
		/// <summary>
		/// Short names for the column type constants that AddSearchWhere takes.
		/// </summary>
		private static readonly string NUM = HelpConstant.COLUMNNAMETYPE_NUMERIC;
		private static readonly string STR = HelpConstant.COLUMNNAMETYPE_STRING;

		[Fact]
		public void SchoolPlanRecords()
		{
			SchoolPlan a = new SchoolPlan();
			a.Entity.SchoolID = 201; a.Entity.BoyTotal = 30; a.Entity.DeliverDT = "2024-09-01";
			Assert.True(a.Save());
			SchoolPlan b = new SchoolPlan();
			b.Entity.SchoolID = 201; b.Entity.BoyTotal = 40; b.Entity.GirlTotal = 35;
			// Insert returns the new row's id as a string, which Load uses below.
			int id = int.Parse(b.Insert());
			SchoolPlan found = new SchoolPlan();
			found.AddSearchWhere(SchoolPlanBase.DBColumnName.SCHOOLID, NUM, "=", "201");
			// Only the first record has this delivery date, so the two conditions together match
			// one row.
			found.AddSearchWhere(SchoolPlanBase.DBColumnName.DELIVERDT, HelpConstant.COLUMNNAMETYPE_DATE, "=", "2024-09-01");
			Assert.Single(found.GetDataSet().Tables[0].Rows);
			SchoolPlan c = new SchoolPlan();
			c.Entity.ID = id;
			// Load fills every field from the row, including GirlTotal, which this instance never
			// set.
			Assert.True(c.Load());
			Assert.Equal(35, c.Entity.GirlTotal);
			c.Entity.GirlTotal = 36;
			Assert.True(c.Save());
			Assert.True(c.Load());
			Assert.Equal(36, c.Entity.GirlTotal);
			Assert.True(c.Delete());
			Assert.False(c.Load());
		}

		[Fact]
		public void SchoolMajorRecords()
		{
			SchoolMajor a = new SchoolMajor();
			a.Entity.SchoolID = 202; a.Entity.Major = "计算机"; a.Entity.SchoolSystem = "4";
			Assert.True(a.Save());
			SchoolMajor b = new SchoolMajor();
			b.Entity.SchoolID = 202; b.Entity.Major = "护理"; b.Entity.SchoolSystem = "3";
			int id = int.Parse(b.Insert());
			SchoolMajor found = new SchoolMajor();
			found.AddSearchWhere(SchoolMajorBase.DBColumnName.MAJOR, STR, "=", "计算机");
			// A school id written in Chinese numerals is not a number. The single-row result shows
			// it adds no condition, and the match comes from the major alone.
			found.AddSearchWhere(SchoolMajorBase.DBColumnName.SCHOOLID, NUM, "=", "二〇二");
			Assert.Single(found.GetDataSet().Tables[0].Rows);
			SchoolMajor c = new SchoolMajor();
			c.Entity.ID = id;
			Assert.True(c.Load());
			Assert.Equal("护理", c.Entity.Major);
			c.Entity.SchoolSystem = "5";
			Assert.True(c.Save());
			Assert.True(c.Load());
			Assert.Equal("5", c.Entity.SchoolSystem);
			Assert.True(c.Delete());
			Assert.False(c.Load());
		}

		[Fact]
		public void SchoolOnTotalRecords()
		{
			SchoolOnTotal a = new SchoolOnTotal();
			a.Entity.SchoolID = 203; a.Entity.Grade = "一年级"; a.Entity.BoyTotal = 10;
			Assert.True(a.Save());
			SchoolOnTotal b = new SchoolOnTotal();
			b.Entity.SchoolID = 203; b.Entity.Grade = "二年级"; b.Entity.GirlTotal = 12;
			int id = int.Parse(b.Insert());
			SchoolOnTotal found = new SchoolOnTotal();
			found.AddSearchWhere(SchoolOnTotalBase.DBColumnName.SCHOOLID, NUM, "=", "203");
			// COMPARE_LIKE finds the second grade by a fragment of its name, and the girl total in
			// Chinese numerals again adds no condition.
			found.AddSearchWhere(SchoolOnTotalBase.DBColumnName.GRADE, STR, HelpConstant.COMPARE_LIKE, "二");
			found.AddSearchWhere(SchoolOnTotalBase.DBColumnName.GIRLTOTAL, NUM, "=", "十二");
			Assert.Single(found.GetDataSet().Tables[0].Rows);
			SchoolOnTotal c = new SchoolOnTotal();
			c.Entity.ID = id;
			Assert.True(c.Load());
			Assert.Equal(12, c.Entity.GirlTotal);
			c.Entity.Grade = "三年级";
			Assert.True(c.Save());
			Assert.True(c.Load());
			Assert.Equal("三年级", c.Entity.Grade);
			Assert.True(c.Delete());
			Assert.False(c.Load());
		}

		[Fact]
		public void SchoolRealRecordsAndRatio()
		{
			SchoolReal a = new SchoolReal();
			a.Entity.SchoolID = 204; a.Entity.BoyTotal = 18; a.Entity.GirlTotal = 8; a.Entity.LeaderID = 3;
			Assert.True(a.Save());
			SchoolReal b = new SchoolReal();
			b.Entity.SchoolID = 204; b.Entity.BoyTotal = 12; b.Entity.GirlTotal = 12;
			int id = int.Parse(b.Insert());
			SchoolReal found = new SchoolReal();
			found.AddSearchWhere(SchoolRealBase.DBColumnName.LEADERID, NUM, "=", "3");
			Assert.Single(found.GetDataSet().Tables[0].Rows);
			// 30 boys and 20 girls in the intake rows: total 50, 3:2
			Assert.Equal(new ArrayList { "50", 3, 2 }, new SchoolReal().GetRatio("204"));
			SchoolReal c = new SchoolReal();
			c.Entity.ID = id;
			Assert.True(c.Load());
			Assert.Equal(12, c.Entity.GirlTotal);
			c.Entity.BoyTotal = 0;
			Assert.True(c.Save());
			Assert.True(c.Load());
			Assert.Equal(0, c.Entity.BoyTotal);
			Assert.True(c.Delete());
			Assert.False(c.Load());
			SchoolReal girls = new SchoolReal();
			girls.Entity.SchoolID = 205; girls.Entity.GirlTotal = 7;
			girls.Insert();
			// no boys: the total alone
			Assert.Equal(new ArrayList { "7" }, new SchoolReal().GetRatio("205"));
			// A school with no rows yields a total of 0 and no ratio.
			Assert.Equal(new ArrayList { "0" }, new SchoolReal().GetRatio("299"));
		}

		[Fact]
		public void GetMaxIsTheGreatestCommonDivisor()
		{
			SchoolReal real = new SchoolReal();
			// GetMax returns the greatest common divisor: 12 and 18 give 6 in either order, and a
			// zero second argument returns the first.
			Assert.Equal(6, real.GetMax(12, 18));
			Assert.Equal(6, real.GetMax(18, 12));
			Assert.Equal(7, real.GetMax(7, 0));
		}

		[Fact]
		public void SchoolRelationRecords()
		{
			SchoolRelation a = new SchoolRelation();
			a.Entity.Schoolid = 206; a.Entity.Chargername = "王主任"; a.Entity.RelationDate = "2024-05-01";
			Assert.True(a.Save());
			SchoolRelation b = new SchoolRelation();
			b.Entity.Schoolid = 206; b.Entity.Chargername = "李老师"; b.Entity.Remark = "电话联系";
			int id = int.Parse(b.Insert());
			SchoolRelation found = new SchoolRelation();
			found.AddSearchWhere(SchoolRelationBase.DBColumnName.CHARGERNAME, STR, "=", "王主任");
			Assert.Single(found.GetDataSet().Tables[0].Rows);
			SchoolRelation c = new SchoolRelation();
			c.Entity.ID = id;
			Assert.True(c.Load());
			Assert.Equal("电话联系", c.Entity.Remark);
			c.Entity.RelationTel = "027-88886666";
			Assert.True(c.Save());
			Assert.True(c.Load());
			Assert.Equal("027-88886666", c.Entity.RelationTel);
			Assert.True(c.Delete());
			Assert.False(c.Load());
		}

		[Fact]
		public void SchoolAttachRecords()
		{
			SchoolAttach a = new SchoolAttach();
			a.Entity.SchoolID = 207; a.Entity.AttachType = "1"; a.Entity.AttachPath = "files/a.doc";
			Assert.True(a.Save());
			SchoolAttach b = new SchoolAttach();
			b.Entity.SchoolID = 207; b.Entity.AttachType = "2"; b.Entity.AttachPath = "files/b.jpg";
			int id = int.Parse(b.Insert());
			SchoolAttach found = new SchoolAttach();
			found.AddSearchWhere(SchoolAttachBase.DBColumnName.ATTACHPATH, STR, "=", "files/a.doc");
			Assert.Single(found.GetDataSet().Tables[0].Rows);
			SchoolAttach c = new SchoolAttach();
			c.Entity.ID = id;
			Assert.True(c.Load());
			Assert.Equal("files/b.jpg", c.Entity.AttachPath);
			c.Entity.AttachType = "3";
			Assert.True(c.Save());
			Assert.True(c.Load());
			Assert.Equal("3", c.Entity.AttachType);
			Assert.True(c.Delete());
			Assert.False(c.Load());
		}

		[Fact]
		public void SchoolLeaderRecordsAndUpdateSchoolLeader()
		{
			SchoolLeader a = new SchoolLeader();
			a.Entity.SchoolID = 208; a.Entity.Leadername = "张校长"; a.Entity.Duty = "校长";
			Assert.True(a.Save());
			SchoolLeader b = new SchoolLeader();
			b.Entity.SchoolID = 208; b.Entity.Leadername = "赵书记"; b.Entity.IdCard = "420100197001011234";
			int id = int.Parse(b.Insert());
			SchoolLeader found = new SchoolLeader();
			found.AddSearchWhere(SchoolLeaderBase.DBColumnName.LEADERNAME, STR, "=", "张校长");
			Assert.Single(found.GetDataSet().Tables[0].Rows);
			SchoolLeader c = new SchoolLeader();
			c.Entity.ID = id;
			Assert.True(c.Load());
			Assert.Equal("420100197001011234", c.Entity.IdCard);
			c.Entity.Tel = "13800000000";
			Assert.True(c.Save());
			c.Entity.Duty = "书记";
			// UpdateSchoolLeader writes the changed duty and returns the row's id as a string;
			// after Delete it finds no row and returns an empty string.
			Assert.Equal(id.ToString(), c.UpdateSchoolLeader());
			Assert.True(c.Load());
			Assert.Equal("书记", c.Entity.Duty);
			Assert.Equal("13800000000", c.Entity.Tel);
			Assert.True(c.Delete());
			Assert.False(c.Load());
			Assert.Equal("", c.UpdateSchoolLeader());
		}

		[Fact]
		public void CardHumanRecords()
		{
			CardHuman a = new CardHuman();
			a.Entity.Name = "陈一"; a.Entity.IDNo = "420100199001010011"; a.Entity.Sex = "男"; a.Entity.InTime = "2024-06-01";
			Assert.True(a.Save());
			CardHuman b = new CardHuman();
			b.Entity.Name = "陈二"; b.Entity.IDNo = "420100199001010022"; b.Entity.Address = "武汉市"; b.Entity.CarID = "鄂A12345";
			int id = int.Parse(b.Insert());
			CardHuman found = new CardHuman();
			found.AddSearchWhere(CardHumanBase.DBColumnName.IDNO, STR, "=", "420100199001010011");
			found.AddSearchWhere(CardHumanBase.DBColumnName.ID, NUM, ">", "零");
			Assert.Single(found.GetDataSet().Tables[0].Rows);
			CardHuman c = new CardHuman();
			c.Entity.ID = id;
			Assert.True(c.Load());
			Assert.Equal("武汉市", c.Entity.Address);
			// InTime was never set on this record, so it loads as the default date constant.
			Assert.Equal(HelpConstant.DATETIME_DEFAULT_VALUE, c.Entity.InTime);
			c.Entity.Phone = "027-1234";
			Assert.True(c.Save());
			Assert.True(c.Load());
			Assert.Equal("027-1234", c.Entity.Phone);
			Assert.True(c.Delete());
			Assert.False(c.Load());
		}

		[Fact]
		public void EdKillSendRecords()
		{
			edKillSend a = new edKillSend();
			a.Entity.PONo = "P001"; a.Entity.SendDepart = "防疫站"; a.Entity.KillType = "1";
			Assert.True(a.Save());
			edKillSend b = new edKillSend();
			b.Entity.PONo = "P002"; b.Entity.SendCharger = "周"; b.Entity.KillType = "2";
			int id = int.Parse(b.Insert());
			edKillSend found = new edKillSend();
			found.AddSearchWhere(edKillSendBase.DBColumnName.PONO, STR, "=", "P001");
			Assert.Single(found.GetDataSet().Tables[0].Rows);
			edKillSend c = new edKillSend();
			c.Entity.ID = id;
			Assert.True(c.Load());
			Assert.Equal("周", c.Entity.SendCharger);
			c.Entity.SendDepart = "卫生局";
			Assert.True(c.Save());
			Assert.True(c.Load());
			Assert.Equal("卫生局", c.Entity.SendDepart);
			Assert.True(c.Delete());
			Assert.False(c.Load());
		}

		// The two forms of AddSearchWhere's numeric branch
		[Fact]
		public void NumericValueNotANumberIsLeftOut()
		{
			SchoolPlan a = new SchoolPlan();
			a.Entity.SchoolID = 212; a.Entity.BoyTotal = 9;
			a.Insert();
			SchoolPlan found = new SchoolPlan();
			found.AddSearchWhere(SchoolPlanBase.DBColumnName.SCHOOLID, NUM, "=", "212");
			// This value is not a number, so it adds no condition; the id and < 9.5 conditions
			// then find the one inserted row.
			found.AddSearchWhere(SchoolPlanBase.DBColumnName.BOYTOTAL, NUM, "=", "1 OR 1=1");
			found.AddSearchWhere(SchoolPlanBase.DBColumnName.BOYTOTAL, NUM, "<", "9.5");
			Assert.Single(found.GetDataSet().Tables[0].Rows);
		}

		[Fact]
		public void NumericValueFilteredKeepsAnInList()
		{
			SchoolAttach a = new SchoolAttach();
			a.Entity.SchoolID = 213; a.Entity.AttachPath = "x";
			int first = int.Parse(a.Insert());
			a.Entity.SchoolID = 214;
			int second = int.Parse(a.Insert());
			SchoolAttach found = new SchoolAttach();
			// For SchoolAttach, the two-row count expects the letters and the semicolon to be
			// stripped from the IN list, leaving both ids. The = condition likewise keeps its
			// digits and finds one row.
			found.AddSearchWhere(SchoolAttachBase.DBColumnName.ID, NUM, HelpConstant.COMPARE_IN, "(" + first + "x, " + second + ";)");
			Assert.Equal(2, found.GetDataSet().Tables[0].Rows.Count);
			SchoolAttach one = new SchoolAttach();
			one.AddSearchWhere(SchoolAttachBase.DBColumnName.ID, NUM, "=", first + "abc");
			Assert.Single(one.GetDataSet().Tables[0].Rows);
		}
	}
}
