<%@ Control Language="C#" Inherits="WebBase.Web.BasePage.BaseUserControl" %>
<p>control account=<%= GmpUser.Account %>;name=<%= GmpUser.UserName %>;</p>
