/*
 * Drives the card business classes against the database and checks the rows they leave behind.
 * Each test builds positional ArrayList inputs with List and passes a DataGrid from NoGrid or
 * PageGrid.Build as the company chooser. Create methods report the new id through an out
 * parameter, and PageGrid.Row reads rows back, failing unless exactly one row matches. Edit calls
 * reuse the created ids by writing them into index 0 of the same input lists. The last tests check
 * rollback: a failed save keeps no rows, and Population keeps either all ticked rows of a batch or
 * none.
 */
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using safespace.BAL;
using Safe.Class.BusinessLogicLayer;
using Xunit;

namespace Safe.Class.Tests
{
	// Card applications, entry permits and temporary residents
	public class CardTests
	{
		/// <summary>
		/// Keeps the order given, since the business classes read these lists by position.
		/// </summary>
		private static ArrayList List(params string[] values)
		{
			return new ArrayList(values);
		}

		/// <summary>
		/// The query's WHERE false yields zero rows, so the grid has no items and no ticked row. In
		/// the driver test this makes the save create its company from the company list instead of
		/// reusing an existing detail row.
		/// </summary>
		private static DataGrid NoGrid()
		{
			return PageGrid.Build(PageGrid.Rows("SELECT id FROM companydetail WHERE false"));
		}

		[Fact]
		public void ConstructCardSavesCompanyUserAndCard()
		{
			string cardid;
			// The card number and creator come from the third list, and its company detail id is
			// D11. The person's name and phone land in cardcommuser's value6 and value11.
			new ConstructCard().SaveCardDetail(List("工人甲", "13900001111", "C11", "D11"), List("C11", "建设公司", "工地一号"),
				List("J-0011", "K1", "C11", "D11", "K4", "K5", "admin"), out cardid);
			Assert.NotEqual("", cardid);
			DataRow card = PageGrid.Row("SELECT * FROM carddetail WHERE id = " + cardid);
			Assert.Equal("8", card["cardnameid"]);
			Assert.Equal("J-0011", card["cardnumber"]);
			Assert.Equal("1", card["status"]);
			Assert.Equal("D11", card["companydetailid"]);
			Assert.Equal("admin", card["createdby"]);
			DataRow user = PageGrid.Row("SELECT * FROM cardcommuser WHERE id = " + card["commuserid"]);
			Assert.Equal("工人甲", user["value6"]);
			Assert.Equal("13900001111", user["value11"]);
			// The companydetail row is found by company id C11 and takes its site name from the
			// company list's third item.
			DataRow detail = PageGrid.Row("SELECT * FROM companydetail WHERE companyid = 'C11'");
			Assert.Equal("8", detail["cardnameid"]);
			Assert.Equal("工地一号", detail["value4"]);
		}

		[Fact]
		public void DriverCardCreatesAndEdits()
		{
			ArrayList company = List("", "快车公司", "d1", "d2", "d3", "d4", "d5", "op12");
			// The test expects the twelfth item, DRV-12, in cardcommuser.value10. Index 0 stays
			// empty until the edit below sets it to the stored person's id.
			ArrayList user = List("", "司机甲", "u2", "u3", "u4", "u5", "u6", "u7", "u8", "u9", "", "DRV-12", "u12");
			string cardid;
			DriverCard driver = new DriverCard();
			driver.SaveDriverCreate(NoGrid(), "3", company, user, List("k0", "k1", "op12"), List("p0", "p1", "p2"), out cardid);
			Assert.NotEqual("", cardid);
			DataRow card = PageGrid.Row("SELECT * FROM carddetail WHERE id = " + cardid);
			DataRow detail = PageGrid.Row("SELECT * FROM companydetail WHERE id = " + card["companydetailid"]);
			Assert.Equal("快车公司", PageGrid.Row("SELECT * FROM company WHERE id = " + detail["companyid"])["companyname"]);
			DataRow person = PageGrid.Row("SELECT * FROM cardcommuser WHERE id = " + card["commuserid"]);
			Assert.Equal("DRV-12", person["value10"]);
			// Creating a driver card also files a fileaccept record owned by the person, numbered
			// with an F prefix. The last list's second item is stored in carddetailexpand.value2.
			Assert.StartsWith("F", (string)PageGrid.Row("SELECT * FROM fileaccept WHERE ownerid = '" + card["commuserid"] + "'")["fileno"]);
			Assert.Equal("p1", PageGrid.Row("SELECT * FROM carddetailexpand WHERE cardid = '" + cardid + "'")["value2"]);

			// a ticked row of the grid is the company detail used
			DataGrid grid = PageGrid.Build(PageGrid.Rows("SELECT id FROM companydetail ORDER BY id"));
			// The grid is ordered by id, so row 0 is the lowest companydetail id, which is what
			// DataKeys[0] holds.
			PageGrid.Tick(grid, 0);
			string second;
			new DriverCard().SaveDriverCreate(grid, "3", company, user, List("k0", "k1", "op12"), List("p0", "p1", "p2"), out second);
			Assert.Equal(grid.DataKeys[0].ToString(), PageGrid.Row("SELECT * FROM carddetail WHERE id = " + second)["companydetailid"]);

			// Putting the stored person id at index 0 turns the same inputs into an edit of that
			// person. The edit writes the key list's second item to carddetail.value3.
			user[0] = card["commuserid"].ToString();
			Assert.True(new DriverCard().SaveDriverCreateEdit(grid, "3", company, user, List("k0", "k1-edited", "op12"), List("p0", "p1", "p2"), cardid));
			Assert.Equal("k1-edited", PageGrid.Row("SELECT * FROM carddetail WHERE id = " + cardid)["value3"]);
		}

		[Fact]
		public void CarCardCreatesAndEditsWithThePhotoMoved()
		{
			// A waiting photo keyed by the licence plate and card type 4, the type passed to
			// SaveCarCreate below. The create copies it into cardhuman and sets moved on this row.
			PageGrid.Rows("INSERT INTO cardphoto (idno, cardnameid, photo) VALUES ('鄂A13013', '4', 'car13.jpg') RETURNING id");
			ArrayList user = List("", "v1", "v2", "v3", "v4", "v5", "v6", "v7", "v8", "v9", "v10", "鄂A13013", "");
			string cardid;
			new CarCard().SaveCarCreate(NoGrid(), "4", List("", "车队", "d1", "d2", "d3", "d4", "d5", "op13"), user, List("k0", "k1", "k2", "op13"), out cardid);
			Assert.NotEqual("", cardid);
			DataRow card = PageGrid.Row("SELECT * FROM carddetail WHERE id = " + cardid);
			DataRow car = PageGrid.Row("SELECT * FROM cardcommcar WHERE id = " + card["commcarid"]);
			Assert.Equal("v5", car["value1"]);
			Assert.Equal("鄂A13013", car["licence"]);
			Assert.Equal("car13.jpg", PageGrid.Row("SELECT * FROM cardhuman WHERE carid = '鄂A13013'")["photo"]);
			Assert.Equal(true, PageGrid.Row("SELECT * FROM cardphoto WHERE idno = '鄂A13013'")["moved"]);

			// For the edit, index 0 carries the stored car id, and the company list's index 0
			// carries the card's company id.
			user[0] = card["commcarid"].ToString();
			user[5] = "v5-edited";
			Assert.True(new CarCard().SaveCarCreateEdit(NoGrid(), "4", List(card["companyid"].ToString(), "车队", "d1", "d2", "d3", "d4", "d5", "op13"), user, List("k0", "k1", "k2", "op13"), cardid));
			Assert.Equal("v5-edited", PageGrid.Row("SELECT * FROM cardcommcar WHERE id = " + card["commcarid"])["value1"]);
		}

		[Fact]
		public void CommCardCreatesEditsAndConfirms()
		{
			// The photo is keyed by the id number at index 6 of the user list and by card type 2,
			// matching the create call.
			PageGrid.Rows("INSERT INTO cardphoto (idno, cardnameid, photo) VALUES ('420100198001010014', '2', 'p14.jpg') RETURNING id");
			ArrayList user = List("", "u1", "u2", "u3", "u4", "u5", "420100198001010014", "u7", "u8", "u9", "女", "u11");
			ArrayList company = List("", "通用公司", "d1", "d2", "d3", "d4", "d5", "op14");
			string cardid;
			new CommCard().SaveCardCreate(NoGrid(), "2", company, user, List("k0", "k1", "k2", "op14"), out cardid);
			Assert.NotEqual("", cardid);
			DataRow card = PageGrid.Row("SELECT * FROM carddetail WHERE id = " + cardid);
			// The user list's eleventh item goes to value10, whereas the edit below shows its
			// second item in value1.
			Assert.Equal("女", PageGrid.Row("SELECT * FROM cardcommuser WHERE id = " + card["commuserid"])["value10"]);
			Assert.Equal("p14.jpg", PageGrid.Row("SELECT * FROM cardhuman WHERE idno = '420100198001010014'")["photo"]);

			user[0] = card["commuserid"].ToString();
			user[1] = "u1-edited";
			company[0] = card["companyid"].ToString();
			// Unlike the driver edit, here the key list's third item is the one that reaches
			// carddetail.value3.
			Assert.True(new CommCard().SaveCardCreateEdit(NoGrid(), "2", company, user, List("k0", "k1", "k2-edited", "op14"), cardid));
			Assert.Equal("u1-edited", PageGrid.Row("SELECT * FROM cardcommuser WHERE id = " + card["commuserid"])["value1"]);
			Assert.Equal("k2-edited", PageGrid.Row("SELECT * FROM carddetail WHERE id = " + cardid)["value3"]);

			// Confirmation takes one list with the card number first and the card id second. The
			// later items become the card's maturity, the company's short name and its lasteditby,
			// and a cardrecord row with status 1 is written.
			Assert.True(new CommCard().SaveCommConfirm(List("NO-14", cardid, "2", "2026-12-31", "通用", "checker14")));
			card = PageGrid.Row("SELECT * FROM carddetail WHERE id = " + cardid);
			Assert.Equal("NO-14", card["cardnumber"]);
			Assert.Equal("2026-12-31", card["maturity"]);
			DataRow firm = PageGrid.Row("SELECT * FROM company WHERE id = " + card["companyid"]);
			Assert.Equal("通用", firm["shortname"]);
			Assert.Equal("checker14", firm["lasteditby"]);
			Assert.Equal("1", PageGrid.Row("SELECT * FROM cardrecord WHERE cardid = '" + cardid + "'")["status"]);
		}

		[Fact]
		public void CardSaveFailingInsideTheTransactionLeavesNoRow()
		{
			string cardid;
			ArrayList user = List("", "u1", "u2", "u3", "u4", "u5", "u6", "u7", "u8", "u9", "男", "u11");
			// The database refuses the 101-character first key value inside the save's
			// transaction.
			new CommCard().SaveCardCreate(NoGrid(), "2", List("", "回滚公司", "d1", "d2", "d3", "d4", "d5", "op"), user,
				List(new string('x', 101), "k1", "k2", "op"), out cardid);
			// Create reports the failure only through an empty cardid, with no exception reaching
			// the test. The company named in the list is not kept either.
			Assert.Equal("", cardid);
			Assert.Equal(0, PageGrid.Rows("SELECT * FROM company WHERE companyname = '回滚公司'").Rows.Count);
			// Edit reports the same failure by returning false, and again no company row is kept.
			Assert.False(new CommCard().SaveCardCreateEdit(NoGrid(), "2", List("", "回滚公司", "d1", "d2", "d3", "d4", "d5", "op"), user,
				List(new string('x', 101), "k1", "k2", "op"), "1"));
			Assert.Equal(0, PageGrid.Rows("SELECT * FROM company WHERE companyname = '回滚公司'").Rows.Count);
		}

		[Fact]
		public void ComeApplyCardChecksSavesAndLists()
		{
			// One checker bound to come type 1, and one person marked as in charge with no type.
			PageGrid.Rows("INSERT INTO checkerinfo (checker, cometype, ischarger) VALUES ('审核甲', '1', false), ('负责乙', NULL, true) RETURNING id");
			ComeApplyCard come = new ComeApplyCard();
			// CheckChecker returns false when the name is registered for the given type and true
			// for a type it is not registered for. Checkcharger is false for the person marked in
			// charge and true for one who is not.
			Assert.False(come.CheckChecker("审核甲", "1"));
			Assert.True(come.CheckChecker("审核甲", "2"));
			Assert.False(come.Checkcharger("负责乙"));
			Assert.True(come.Checkcharger("审核甲"));

			ArrayList fields = new ArrayList();
			for (int i = 0; i < 25; i++)
			{
				fields.Add("f" + i);
			}
			// An empty field is stored as NULL, and the edit below replaces it with a value.
			fields[22] = "";
			string comeappid;
			come.SaveComeAppCreate(NoGrid(), "5", List("", "来访公司", "d2", "d3", "op15"), fields, out comeappid);
			Assert.NotEqual("", comeappid);
			DataRow form = PageGrid.Row("SELECT * FROM comeappform WHERE id = " + comeappid);
			Assert.Equal("f21", form["value21"]);
			Assert.Equal("f24", form["value24"]);
			Assert.Equal("25", form["status"]);
			Assert.Equal(System.DBNull.Value, form["value22"]);
			fields[0] = "f0-edited";
			fields[22] = "f22";
			Assert.True(new ComeApplyCard().SaveComeAppCreateEdit(NoGrid(), "5", List("", "来访公司", "d2", "d3", "op15"), fields, comeappid));
			form = PageGrid.Row("SELECT * FROM comeappform WHERE id = " + comeappid);
			Assert.Equal("f0-edited", form["value0"]);
			Assert.Equal("f22", form["value22"]);

			PageGrid.Rows("INSERT INTO cardhuman (name, idno, intime) VALUES ('申请甲', 'A15', '2024-07-01'), ('申请乙', 'B15', '2024-08-01') RETURNING id");
			PageGrid.Rows("INSERT INTO cardphoto (idno, cardnameid, photo) VALUES ('A15', '5', 'a.jpg'), ('B15', '5', 'b.jpg') RETURNING id");
			// GetApplyList filters by id number, intime month, name and card type. The month
			// filter matches only the first of the two people, and empty filters add no condition,
			// so the last call returns at least both.
			Assert.Single(new ComeApplyCard().GetApplyList("", "2024-07", "", "5").Tables[0].Rows);
			Assert.Equal("申请乙", new ComeApplyCard().GetApplyList("B15", "", "申请乙", "5").Tables[0].Rows[0]["name"]);
			Assert.True(new ComeApplyCard().GetApplyList("", "", "", "").Tables[0].Rows.Count >= 2);

			// GetComeUser returns a DataSet whose Header table holds the visitor and whose Detail
			// table holds that visitor's comerecord rows, two here.
			string userid = PageGrid.Row("INSERT INTO comeuser (name) VALUES ('访客') RETURNING id")[0].ToString();
			PageGrid.Rows("INSERT INTO comerecord (comeuserid, intime) VALUES (" + userid + ", '2024-07-01 08:00'), (" + userid + ", '2024-07-02 08:00') RETURNING id");
			DataSet visitor = new ComeApplyCard().GetComeUser(userid);
			Assert.Equal("访客", visitor.Tables["Header"].Rows[0]["name"]);
			Assert.Equal(2, visitor.Tables["Detail"].Rows.Count);
		}

		/// <summary>
		/// Selects apptmp rows by name prefix, ordered by id, so grid rows follow insert order.
		/// </summary>
		private static DataGrid ResidentGrid(string name)
		{
			return PageGrid.Build(PageGrid.Rows("SELECT id FROM apptmp WHERE name LIKE '" + name + "%' ORDER BY id"));
		}

		[Fact]
		public void PopulationAppliesAndConfirmsAllOrNothing()
		{
			PageGrid.Rows("INSERT INTO apptmp (name) VALUES ('暂住1'), ('暂住2'), ('暂住3') RETURNING id");
			DataGrid grid = ResidentGrid("暂住");
			// Rows 0 and 2 are ticked, and only row 0 gets typed values; row 1 stays unticked.
			PageGrid.Tick(grid, 0);
			PageGrid.Tick(grid, 2);
			((TextBox)grid.Items[0].Cells[7].FindControl("comeLocalDateID1")).Text = "2024-01-02";
			((TextBox)grid.Items[0].Cells[8].FindControl("handleDateID1")).Text = "2024-01-05";
			((TextBox)grid.Items[0].Cells[9].FindControl("tempLiveAddr")).Text = "洪山区1号";
			((CheckBox)grid.Items[0].Cells[10].FindControl("isLiveID")).Checked = true;
			// SaveApplation writes the typed values and the applying user to each ticked row. The
			// untouched isWHCenter box is stored as 0, row 1 keeps a NULL applyuser, and row 2
			// gets applyuser even with empty boxes.
			new Population().SaveApplation(grid, "clerk");
			DataTable rows = PageGrid.Rows("SELECT * FROM apptmp WHERE name LIKE '暂住%' ORDER BY id");
			Assert.Equal("clerk", rows.Rows[0]["applyuser"]);
			Assert.Equal("2024-01-02", rows.Rows[0]["comelocaldate"]);
			Assert.Equal("洪山区1号", rows.Rows[0]["templiveaddr"]);
			Assert.Equal(1, rows.Rows[0]["islive"]);
			Assert.Equal(0, rows.Rows[0]["iswhcenter"]);
			Assert.Equal(System.DBNull.Value, rows.Rows[1]["applyuser"]);
			Assert.Equal("clerk", rows.Rows[2]["applyuser"]);

			// a value the database refuses: the error reaches the caller and nothing is kept
			grid = ResidentGrid("暂住");
			PageGrid.Tick(grid, 0);
			PageGrid.Tick(grid, 1);
			((TextBox)grid.Items[1].Cells[9].FindControl("tempLiveAddr")).Text = new string('址', 101);
			// The oversized address is on row 1, yet row 0 is not kept either: the SqlException
			// propagates, and no row carries clerk2.
			Assert.Throws<SqlException>(() => new Population().SaveApplation(grid, "clerk2"));
			Assert.Equal(0, PageGrid.Rows("SELECT * FROM apptmp WHERE applyuser = 'clerk2'").Rows.Count);

			// row 2 has no application: the whole batch rolls back
			grid = ResidentGrid("暂住");
			PageGrid.Tick(grid, 0);
			PageGrid.Tick(grid, 1);
			// Row 1 has no applyuser, so confirming it together with row 0 confirms neither, and
			// no exception is raised.
			new Population().SaveApplicationConfirm(grid, "boss");
			Assert.Equal(0, PageGrid.Rows("SELECT * FROM apptmp WHERE name LIKE '暂住%' AND confirmer IS NOT NULL").Rows.Count);

			grid = ResidentGrid("暂住");
			PageGrid.Tick(grid, 0);
			// The database refuses a 51-character confirmer, and that error is thrown rather than
			// swallowed.
			Assert.Throws<SqlException>(() => new Population().SaveApplicationConfirm(grid, new string('b', 51)));

			grid = ResidentGrid("暂住");
			PageGrid.Tick(grid, 0);
			PageGrid.Tick(grid, 2);
			// Rows 0 and 2 both carry an application, so this batch is kept in full.
			new Population().SaveApplicationConfirm(grid, "boss");
			Assert.Equal(2, PageGrid.Rows("SELECT * FROM apptmp WHERE name LIKE '暂住%' AND confirmer = 'boss'").Rows.Count);
		}
	}
}
