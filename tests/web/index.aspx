<%@ Page Language="C#" %>
<%-- Plays the site's sign-in page: puts the session values from its query string. --%>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		foreach (string key in new string[] { "bzuseraccount", "bzusername", "f_useraccount", "f_username", "WebSiteHost" })
		{
			if (Request.QueryString[key] != null)
			{
				Session[key] = Request.QueryString[key];
			}
		}
	}
</script>
signed in
