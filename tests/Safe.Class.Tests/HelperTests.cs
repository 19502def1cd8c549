/*
 * Calls the string and date helpers and DBComm's command text builder directly and compares the
 * strings they return. Only DatesAndTimes changes shared state, setting the thread culture.
 */
using System.Collections;
using System.Globalization;
using System.Threading;
using System.Web.UI.WebControls;
using CommClass;
using Share.Utility;
using Xunit;

namespace Safe.Class.Tests
{
	// StringHelper and DateHelper, the parts that need no web host
	public class HelperTests
	{
		[Fact]
		public void SplitAndCombineStrings()
		{
			StringHelper sh = new StringHelper();
			// SplitString trims the outer spaces before splitting on *.
			Assert.Equal(new string[] { "a", "b", "c" }, sh.SplitString(" a*b*c "));
			Assert.Equal("1*2*3", sh.CombineParameter("1", "2", "3"));
			// Query parameters are joined with ||, and an empty middle value survives the round
			// trip through SplitQueryString.
			string query = sh.CombineQueryParameter("x", "", "z");
			Assert.Equal("x||z", query);
			Assert.Equal(new string[] { "x", "", "z" }, sh.SplitQueryString(query));
			Assert.Equal("", sh.CombineParameter());
		}

		[Fact]
		public void CombineCheckboxListsTakeTheTickedItems()
		{
			CheckBoxList list = new CheckBoxList();
			list.Items.Add(new ListItem("Alpha", " 10 "));
			list.Items.Add(new ListItem("Beta", "20"));
			list.Items.Add(new ListItem("Gamma", "30"));
			StringHelper sh = new StringHelper();
			Assert.Equal("", sh.CombineCheckboxList(list));
			Assert.Equal("", sh.CombineSimpleCheckboxList(list));
			list.Items[0].Selected = true;
			list.Items[2].Selected = true;
			// CombineCheckboxList joins the trimmed values of the selected items with *.
			// CombineSimpleCheckboxList concatenates the first letter of each selected item's
			// text. With nothing selected, both return an empty string.
			Assert.Equal("10*30", sh.CombineCheckboxList(list));
			Assert.Equal("AG", sh.CombineSimpleCheckboxList(list));
		}

		[Fact]
		public void AmountsAnchorsAndPictures()
		{
			Assert.Equal("1,234,567", StringHelper.AddDotFromAmount("1234567"));
			// Commas go into the integer part every three digits from the right, and the fraction
			// is left as it is; a three-digit amount needs none.
			Assert.Equal("12,345.678", StringHelper.AddDotFromAmount("12345.678"));
			Assert.Equal("999", StringHelper.AddDotFromAmount("999"));
			Assert.Equal("1234567.5", StringHelper.RemoveDotFromAmount("1,234,567.5"));
			// An empty target becomes _blank.
			Assert.Equal("<a href = 'a.aspx' target = '_blank'>A</a>", StringHelper.AddAnchor("a.aspx", "A", ""));
			Assert.Equal("<a href = 'a.aspx' target = 'main'>A</a>", StringHelper.AddAnchor("a.aspx", "A", "main"));
			StringHelper sh = new StringHelper();
			// An empty picture path falls back to a fixed default image.
			Assert.Equal("../images/81968pic.gif", sh.SetPicUrl(""));
			Assert.Equal("p/1.jpg", sh.SetPicUrl("p/1.jpg"));
			Assert.Equal("file.txt", StringHelper.GetLastRightOf("/", "a/b/file.txt"));
			// Without the separator, the whole string comes back.
			Assert.Equal("plain", StringHelper.GetLastRightOf("/", "plain"));
		}

		[Fact]
		public void DatesAndTimes()
		{
			// The expected month/day/year form is the invariant culture's short date, so the
			// thread culture is fixed first.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			DateHelper dh = new DateHelper();
			Assert.Equal("03/05/2024", DateHelper.ConvertDateTime("2024-03-05"));
			Assert.Equal("", DateHelper.ConvertDateTime(""));
			// The long form writes year, month and day with the Chinese unit characters and no
			// leading zeros.
			Assert.Equal("2024年3月5日", dh.ConvertLongDateTime("2024-03-05"));
			Assert.Equal("2024年11月25日", dh.ConvertLongDateTime("2024-11-25"));
			Assert.Equal("", dh.ConvertLongDateTime(""));
			// Seconds are dropped, and the out overload below splits hours and minutes.
			Assert.Equal("08:07", dh.ConvertShortTime("2024-03-05 08:07:09"));
			Assert.Equal("", dh.ConvertShortTime(""));
			string hour, minute;
			dh.ConvertShortTime("2024-03-05 18:42", out hour, out minute);
			Assert.Equal("18", hour);
			Assert.Equal("42", minute);
			dh.ConvertShortTime("", out hour, out minute);
			Assert.Equal("", hour + minute);
		}

		[Fact]
		public void DayToWeek()
		{
			DateHelper dh = new DateHelper();
			// OfWeek counts Monday as 1 and Sunday as 7, unlike DayOfWeek, where Sunday is 0.
			Hashtable monday = dh.GetDayToWeek("2024-03-04");
			Assert.Equal("周一", monday["CWeek"]);
			Assert.Equal("1", monday["OfWeek"]);
			Hashtable sunday = dh.GetDayToWeek("2024-03-10");
			Assert.Equal("周日", sunday["CWeek"]);
			Assert.Equal("7", sunday["OfWeek"]);
			// Empty input gives a Hashtable with no entries.
			Assert.Empty(dh.GetDayToWeek(""));
		}

		[Fact]
		public void CombineStringQuotesValuesAndWritesNull()
		{
			DBComm db = new DBComm();
			// Each argument is wrapped in single quotes with inner quotes doubled, and the
			// arguments are joined by commas. Null is written as the bare word null, and with no
			// arguments only the procedure name follows exec.
			Assert.Equal("exec CardRecordEdit 'create',null,'O''Brien'", db.CombineString("CardRecordEdit", "create", null, "O'Brien"));
			Assert.Equal("exec CheckerInfoEdit_sp", db.CombineString("CheckerInfoEdit_sp"));
		}
	}
}
