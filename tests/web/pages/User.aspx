<%@ Page Language="C#" Inherits="WebBase.Web.BasePage.Base" %>
<p>account=<%= GmpUser.Account %>;name=<%= GmpUser.UserName %>;</p>
