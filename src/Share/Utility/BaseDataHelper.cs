/*
 * Turns date and time strings into display text: culture-dependent short dates, Chinese
 * year/month/day text, hour and minute parts, and a day-of-week lookup. The methods share no state
 * and the constructor does nothing, so they can be called in any order. Most parse with
 * DateTime.Parse under the current culture and treat an empty string as "no value", giving empty
 * results. ConvertLongDateTime instead slices fixed character positions, so it needs YYYY-MM-DD
 * layout.
 */
using System;
using System.Collections;

namespace Share.Utility
{
	/// <summary>
	///   基本数据处理类
	/// </summary>
	public class DateHelper
	{
		public DateHelper()
		{
		}

		#region 日期处理函数
		/// <summary>
		/// 日期转换，返回短日期格式  如：YYYY-MM-DD
		/// </summary>
		/// <param name="dt">日期，字符型</param>
		/// <returns></returns>
		public static string ConvertDateTime(string dt)
		{
			string strReturn = "";
			// Only the empty string is special-cased; null reaches DateTime.Parse and throws, as
			// does unparseable text.
			if(dt =="")
			{
				strReturn = "";
			}
			else
			{
				// ToShortDateString follows the current culture, so the separators and order
				// depend on machine settings.
				strReturn = DateTime.Parse(dt).ToShortDateString();
			}
			return strReturn;
		}

		/// <summary>
		/// 日期转换，返回非短日期格式  如：XXXX年XX月XX日
		/// </summary>
		/// <param name="dt">日期，字符型</param>
		/// <returns></returns>
		public string ConvertLongDateTime(string dt)
		{
			System.Text.StringBuilder strReturn = new System.Text.StringBuilder();
			// Reads year from positions 0-3, month from 5-6 and day from 8-9 without parsing;
			// input shorter than ten characters throws.
			if(dt !="")
			{
				strReturn.Append(dt.Substring(0,4));
				strReturn.Append("年");
				// A leading zero is dropped, so a month of 04 becomes 4 while 12 stays 12; the
				// characters at positions 4 and 7 are never checked.
				if(dt.Substring(5,1) == "0")
				{
					strReturn.Append(dt.Substring(6,1));
				}
				else
				{
					strReturn.Append(dt.Substring(5,2));
				}
				strReturn.Append("月");
				if(dt.Substring(8,1) == "0")
				{
					strReturn.Append(dt.Substring(9,1));
				}
				else
				{
					strReturn.Append(dt.Substring(8,2));
				}
				strReturn.Append("日");
			}
			return strReturn.ToString();
		}
		/// <summary>
		/// 转换为月日，如：XX月XX日
		/// </summary>
		/// <param name="mdate">日期型,字符型</param>
		/// <returns></returns>
		private string ConvertMonthDay(string mdate)
		{
			System.Text.StringBuilder strReturn = new System.Text.StringBuilder();
			DateTime dt = DateTime.Parse(mdate);
			// Month and Day are written without padding, so single digits stay single.
			strReturn.Append(dt.Month.ToString());
			strReturn.Append("月");
			strReturn.Append(dt.Day.ToString());
			strReturn.Append("日");
			return strReturn.ToString();
		}
		/// <summary>
		/// 转换为年月日，如：XXXX年XX月XX日
		/// </summary>
		/// <param name="mdate"></param>
		/// <returns></returns>
		private string ConvertYearMonthDay(string mdate)
		{   
			System.Text.StringBuilder strReturn = new System.Text.StringBuilder();
			DateTime dt = DateTime.Parse(mdate);
			strReturn.Append(dt.Year.ToString());
			strReturn.Append("年");
			strReturn.Append(dt.Month.ToString());
			strReturn.Append("月");
			strReturn.Append(dt.Day.ToString());
			strReturn.Append("日");
			return strReturn.ToString();
		}
		/// <summary>
		/// 日期转换，返回短日期格式  如：HH:MM 或 HH:MM:SS
		/// </summary>
		/// <param name="dt">日期，字符型</param>
		/// <returns></returns>
		public string ConvertShortTime(string dt)
		{
			string strReturn = "";
			if(dt =="")
			{
				strReturn = "";
			}
			else
			{
				// HH is 24-hour, and seconds are never included.
				strReturn = DateTime.Parse(dt).ToString("HH:mm");
			}
			return strReturn;
		}
		/// <summary>
		/// 日期转换，返回短日期格式  如：HH:MM 或 HH:MM:SS
		/// </summary>
		/// <param name="dt">日期，字符型</param>
		/// <returns></returns>
		public void ConvertShortTime(string dt,out string mminute,out string msecond)
		{
			if(dt =="")
			{
				mminute = "";
				msecond = "";
			}
			else
			{
				// mminute receives the two-digit 24-hour hour and msecond the two-digit minute;
				// the string is parsed once for each.
				mminute = DateTime.Parse(dt).ToString("HH"); 
				msecond = DateTime.Parse(dt).ToString("mm"); 
			}
		}

		/// <summary>
		/// 获取日期对应的中文和数值字串,返回的Hash表中，CWeek代表中文，OfWeek代表数字(1 代表 星期一)
		/// </summary>
		/// <param name="mdate"></param>
		/// <returns></returns>
		public Hashtable GetDayToWeek (string mdate)
		{
			Hashtable ht = new Hashtable();
			// Calling ToString on a null string throws; an empty string returns an empty table.
			if(mdate.ToString() !="")
			{

				DateTime dt = DateTime.Parse(mdate);
				// Matches the English DayOfWeek names and numbers Monday as 1 through Sunday as 7,
				// unlike the enum's own values where Sunday is 0. All seven days are handled, so
				// any parsed date gets both keys.
				switch(dt.DayOfWeek.ToString() )
				{
					case "Monday" ://一
						ht.Add("CWeek","周一");
						ht.Add("OfWeek","1");
						break;
					case "Tuesday": //二
						ht.Add("CWeek","周二");
						ht.Add("OfWeek","2");
						break;
					case "Wednesday"://三
						ht.Add("CWeek","周三");
						ht.Add("OfWeek","3");
						break;
					case "Thursday":
						ht.Add("CWeek","周四");
						ht.Add("OfWeek","4");
						break;
					case "Friday":
						ht.Add("CWeek","周五");
						ht.Add("OfWeek","5");
						break;
					case "Saturday":
						ht.Add("CWeek","周六");
						ht.Add("OfWeek","6");
						break;
					case "Sunday":
						ht.Add("CWeek","周日");
						ht.Add("OfWeek","7");
						break;
				}
			}
			return ht;
		
		}
		#endregion 
	}
}
