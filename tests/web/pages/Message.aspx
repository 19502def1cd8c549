<%@ Page Language="C#" Inherits="WebBase.Web.BasePage.Base" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		AddMessage(Request.QueryString["msg"]);
	}
</script>
<form runat="server"></form>
