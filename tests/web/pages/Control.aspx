<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="UserBox" Src="UserBox.ascx" %>
<uc:UserBox runat="server" />
