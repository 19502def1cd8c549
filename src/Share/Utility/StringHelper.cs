/*
 * Provides string helpers for web pages: splitting and joining values on '*' or '|', turning
 * CheckBoxList selections into strings, adding and removing thousands commas in amounts, building
 * an anchor tag and deleting a file mapped from a page path. Each Combine method produces text
 * that the matching Split method takes apart. For example, CombineParameter("a","b") gives "a*b",
 * and SplitString turns that back into two items.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Share.Utility
{
    public class StringHelper
    {
        public StringHelper()
        { }

        /// <summary>
        /// 從right找起
        /// </summary>
        /// <param name="LookFor"></param>
        /// <param name="myString"></param>
        /// <returns></returns>
        public static string GetLastRightOf(string LookFor, string myString) //從right找起
        {
             // Returns the text after the last occurrence of LookFor, or the whole string when
             // LookFor is absent. For example, "/" in "a/b/c.jpg" is last found at index 3, so the
             // result starts at index 4 and is "c.jpg".
             int LastRight = myString.LastIndexOf(LookFor); 
            return myString.Substring(LastRight < 0 ? 0 : LastRight + LookFor.Length);
        }

        public string SetPicUrl(string PicUrl)
        {
            string retPicUrl = "";
            // Only the empty string gets the fallback image path. Null goes to the else branch and
            // comes back as null.
            if (PicUrl == "")
            {
                retPicUrl = "../images/81968pic.gif";
            }
            else
            {
                retPicUrl = PicUrl;
            }
            return retPicUrl;
        }
        

        public string[] SplitString(string mstring)
        {
            string [] retStrings ;
            // Only the whole string is trimmed, not the pieces. "a*b*" yields three items with the
            // last one empty, and "" yields one empty item.
            string MString = mstring.Trim();
            char [] SplitChar = new char[]{'*'};
            retStrings=MString.Split(SplitChar);
            return retStrings;
        }


        public string CombineCheckboxList(CheckBoxList chklist)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < chklist.Items.Count; i++)
            {
                if (chklist.Items[i].Selected)
                {
                    sb.Append(chklist.Items[i].Value.Trim());
                    sb.Append("*");
                }

            }
            // Drops the trailing '*': selected values 1 and 3 give "1*3*", which becomes "1*3".
            // Text of length one, such as a lone "*" left by one empty value, is returned
            // unchanged.
            if (sb.ToString().Trim().Length > 1)
            {
                return sb.ToString().Trim().Substring(0, sb.ToString().Trim().Length - 1);
            }
            else
            {
                return sb.ToString().Trim();
            }
        }

        public string CombineSimpleCheckboxList(CheckBoxList chklist)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < chklist.Items.Count; i++)
            {
                if (chklist.Items[i].Selected)
                {
                    // Every selected item needs non-blank text, or Substring(0,1) throws.
                    sb.Append(chklist.Items[i].Text.Trim().Substring(0,1));
                }

            }
            return sb.ToString().Trim();
        }

        public string CombineParameter(params string[] nums)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < nums.Length; i++)
            {
                sb.Append(nums[i]);
                // No separator follows the last item, and calling with no arguments gives an empty
                // string.
                if (i != nums.Length - 1)
                {
                    sb.Append("*");
                }
            }
            return sb.ToString();
        }

        public string CombineQueryParameter(params string[] nums)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < nums.Length; i++)
            {
                sb.Append(nums[i]);
                // Uses the same joining rule as CombineParameter, with '|' as the separator to
                // match SplitQueryString.
                if (i != nums.Length - 1)
                {
                    sb.Append("|");
                }
            }
            return sb.ToString();
        }
        public string[] SplitQueryString(string mstring)
        {
            string[] retStrings;
            string MString = mstring.Trim();
            char[] SplitChar = new char[] { '|' };
            retStrings = MString.Split(SplitChar);
            return retStrings;
        }

        public static string RemoveDotFromAmount(string amount)
        {
            string retStr = "";
            // Removes commas only, so "1,234.50" becomes "1234.50".
            retStr = amount.Replace(",", "");
            return retStr;
        }

        public static string AddDotFromAmount(string amount)
        {
            string retStr = "";
            string tempAmount = amount;

            // Only the integer part before the first '.' is grouped, and the decimal part is
            // reattached unchanged at the end.
            if (amount.IndexOf(".") >= 0)
            {
                tempAmount = amount.Substring(0, amount.IndexOf("."));
            }
            // TrimStart keeps a minus sign out of the digit count, so "-123" does not become
            // "-,123". For example, "-1234567.89" first peels off ",567" and then ",234", leaves
            // "-1", and yields "-1,234,567.89".
            while (tempAmount.TrimStart('-').Length > 3)
            {
                retStr = "," + tempAmount.Substring(tempAmount.Length - 3, 3) + retStr;
                tempAmount = tempAmount.Substring(0, tempAmount.Length - 3);
            }

            retStr = tempAmount  + retStr;
            if (amount.IndexOf(".") >= 0)
            {
                retStr = retStr + amount.Substring(amount.IndexOf("."), amount.Length - amount.IndexOf("."));
            }
            return retStr;
        }


        public static string AddAnchor(string url, string name, string target)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<a href = '");
            sb.Append(url);
            sb.Append("' target = '");
            // An empty target falls back to _blank, while url and name are appended as given.
            if (target == "")
            {
                target = "_blank";
            }
            sb.Append(target);
            sb.Append("'>");
            sb.Append(name);
            sb.Append("</a>");
            return sb.ToString ();
        }

        public static void DeleteFile(Page page ,string foldername,string filename)
        {
            // With a folder, filename is appended to the mapped folder path with no separator
            // added. A file that does not exist is left alone and raises no error.
            if (foldername == "")
            {
                filename = page.Server.MapPath(filename);
            }
            else
            {
                filename = page.Server.MapPath(foldername) + filename;
            }
            System.IO.FileInfo fInfo = new System.IO.FileInfo(filename);
            if (fInfo.Exists)
            {
                fInfo.Delete();
            }
        }
    }
}
