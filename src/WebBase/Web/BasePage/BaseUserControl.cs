/*
 * Base class for user controls that checks the login session on every Load. It copies the
 * session's account and name into a per-instance GMPUser and writes a script that sends the top
 * window to the login page when the control is not framed inside the expected site host. The
 * toolbar methods are empty virtual hooks for derived controls to override. ShowErrorMsg sends the
 * browser to an error page with the message in the query string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Safe.Class;
namespace WebBase.Web.BasePage
{
    /// <summary>
    /// 用户自定义空间的基类
    /// </summary>
    public class BaseUserControl : System.Web.UI.UserControl 
    {
        #region 页面事件
        #region 页面工具栏操作
        /// <summary>
        /// 新建操作,请在此覆盖该操作
        /// </summary>
        protected virtual void New()
        {
        }
        /// <summary>
        /// 编辑操作,请在此覆盖该操作
        /// </summary>
        protected virtual void Edit()
        {
        }
        /// <summary>
        /// 删除操作,请在此覆盖该操作
        /// </summary>
        protected virtual void Delete()
        {
        }
        /// <summary>
        /// 保存操作,请在此覆盖该操作
        /// </summary>
        protected virtual void Save()
        {
        }
        /// <summary>
        /// 取消操作,请在此覆盖该操作
        /// </summary>
        protected virtual void Cancel()
        {
        }
        /// <summary>
        /// 刷新操作,请在此覆盖该操作
        /// </summary>
        protected virtual void Refresh()
        {
        }
        /// <summary>
        /// excel操作,请在此覆盖该操作
        /// </summary>
        protected virtual void Excel()
        {
        }
        /// <summary>
        /// 打印操作
        /// </summary>
        protected virtual void Print()
        {
        }
        /// <summary>
        /// 返回上一页,请在此覆盖该操作
        /// </summary>
        protected virtual void Back()
        {
        }

        #endregion

        #endregion
        /// <summary>
        /// A new GMPUser is built for each control instance, and Page_Load fills it in, so values
        /// read before Load do not come from the session.
        /// </summary>
        private GMPUser localUser=new GMPUser ();
        /// <summary>
        /// 用户属性
        /// </summary>
        public GMPUser  GmpUser
        {
            get {return localUser;}
        }
        public BaseUserControl()
        {

            // Wiring the handler in the constructor makes it run in the Load phase. Because
            // Page_Load is virtual, an override runs here in its place and must call base to keep
            // the session checks.
            this.Load += new System.EventHandler(this.Page_Load);
        }
        public void ShowErrorMsg(string  msg)
        {
            // The message is URL-encoded so that characters such as & or spaces cannot break the
            // query string. Passing true ends the response, so code after this call does not run.
            Response.Redirect("../ErrorMessage.aspx?error=" + Server.UrlEncode(msg),true );
        }
        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void  Page_Load(object sender, System.EventArgs e)
        {
            // The one-argument Redirect also ends the response, so the session reads below are
            // reached only when an account is stored.
            if (Session["f_useraccount"] == null)
                Response.Redirect("../login.aspx");
            localUser.Account = Session["f_useraccount"].ToString();
            // The f_username and WebSiteHost session values must also be set, or ToString on null
            // throws.
            localUser.UserName = Session["f_username"].ToString();
            // The script checks the browser's top window and redirects if this page is itself the
            // top window or the top host differs from the host stored in the session.
            Response.Write("<script language=javascript>if (window == top || top.location.host != \"" + Session["WebSiteHost"].ToString() + "\"){top.window.location = '../login.aspx';}</script>");
        }
    }
}
