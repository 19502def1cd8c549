<%@ Page Language="C#" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		Share.Utility.StringHelper.DeleteFile(this, Request.QueryString["folder"], Request.QueryString["file"]);
	}
</script>
deleted
