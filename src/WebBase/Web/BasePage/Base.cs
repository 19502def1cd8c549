/*
 * Base class for code-behind pages. On each load it sends visitors without a "bzuseraccount"
 * session value to index.aspx, then copies the account and user name from session into GmpUser. It
 * also offers an error-page redirect, batched alert messages, a Page_Error handler and empty hooks
 * for subclasses to override.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Safe.Class;


namespace WebBase.Web.BasePage
{
	/// <summary>
	/// CodeBehind 继承此基类
	/// </summary>
	public class Base:System.Web.UI.Page
	{
		//gmp 用户
		public Safe.Class.GMPUser GmpUser{
			get{
				return localUser;
			}
		}

		//gmp 用户
		private Safe.Class.GMPUser	localUser = new Safe.Class.GMPUser();
		private String localMessage = "";

		public Base()
		{
			// Page_Load is attached in the constructor, so every derived page runs the session
			// check.
			Load += new System.EventHandler(Page_Load);
		}

		public void ShowErrorMsg(string msg)
		{
			Response.Redirect("../ErrorMessage.aspx?error="+Server.UrlEncode(msg),true);
		}

		#region Page Load & Error
		private void Page_Load(Object sender, EventArgs e)
		{
			// The single-argument Response.Redirect inside GetAuthority ends the response, so the
			// session reads below are not reached without an account.
			GetAuthority();
			localUser.Account = Session["bzuseraccount"].ToString();
			localUser.UserName = Session["bzusername"].ToString();
		}

		private string GetProjectUrl()
		{
			if(Request.ServerVariables["HTTP_HOST"].IndexOf(":")!=-1)
			{//如果存在 Port
				// When HTTP_HOST contains a port, the application path is appended directly.
				return "http://"+Request.ServerVariables["HTTP_HOST"].ToString()+Request.ApplicationPath.TrimEnd('/');
			}
			else
			{
				if(Request.ServerVariables["APPL_MD_PATH"].ToString().EndsWith("ROOT"))
				{
					return "http://"+Request.ServerVariables["HTTP_HOST"].ToString();
				}
				else
				{
					// Otherwise, the last segment of the metabase path is used:
					// "/LM/W3SVC/1/ROOT/App" gives "App".
					int osplit = Request.ServerVariables["APPL_MD_PATH"].ToString().LastIndexOf("/");
					return"http://"+Request.ServerVariables["HTTP_HOST"].ToString()+"/"+Request.ServerVariables["APPL_MD_PATH"].ToString().Substring(osplit+1);
				}
			}
		}

		public void AddMessage(String msg)
		{
			// Backslashes are escaped first, so the backslashes added by the later replacements
			// are not doubled.
			msg = msg.Replace("\\", "\\\\");
			msg = msg.Replace("'", "\\'");
			msg = msg.Replace("\r\n", "\\r\\n");
			msg = msg.Replace("\n", "\\n");
			msg = msg.Replace("\"", "\\\"");

			// Messages collect in localMessage for this page instance, each followed by two
			// escaped newlines.
			localMessage += msg+"\\n\\n";
			Page.RegisterStartupScript( "MsgBox", string.Format("<script language='javascript'>\nalert(\"{0}\")\n</script>\n", localMessage) );
		}

		private void GetAuthority()
		{
			if(Session["bzuseraccount"]==null)
			{
				StringBuilder url = new StringBuilder();
				url.Append(GetProjectUrl());
				url.Append("/index.aspx");
				Response.Redirect(url.ToString());
			}
		}

		public void Page_Error(Object sender, EventArgs e)
		{
			Exception exc = Server.GetLastError();
			string errorText = "";

			if (exc != null)
			{
				errorText = "An Exception occurred in page"+Request.RawUrl;
				errorText += ":\n";
				errorText +=exc.ToString()+"\n";
				// The error is cleared, and its text is passed to the error page through
				// Session["Err"]. That text is empty if no exception was found.
				Server.ClearError();
			}

			Session["Err"] = errorText;
			Server.Transfer("../CustomErr/default.aspx");
		}
		#endregion

		#region Virtual Method
		//可以不用重写这些方法 

		protected virtual void New(){}
		/// <summary>
		/// These hooks do nothing here, and derived pages override only the ones they need.
		/// </summary>
		protected virtual void Edit(){}
		protected virtual void Delete(){}
		protected virtual void Save(){}
		protected virtual void Cancel(){}
		protected virtual void Refresh(){}
		protected virtual void Excel(){}
		protected virtual void Print(){}
		protected virtual void Back(){}
		#endregion
		
	}
}
