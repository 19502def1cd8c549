<%@ Page Language="C#" Inherits="WebBase.Web.BasePage.Base" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		throw new InvalidOperationException("test page failed");
	}
</script>
