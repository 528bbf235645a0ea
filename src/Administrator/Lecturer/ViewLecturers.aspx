<%@ Page Language="C#" CodeFile="ViewLecturers.aspx.cs" Inherits="Administrator_Lecturer_ViewLecturers" %>
<html>
<head><title>Lecturers</title></head>
<body>
<form runat="server">
<h1>Lecturers</h1>
<asp:Label ID="NoticeMessage" runat="server" Visible="false" EnableViewState="false"/>
<asp:Label ID="ErrorMessage" runat="server" Visible="false" EnableViewState="false"/>
<p><asp:Repeater ID="FilteringUI" runat="server" OnItemCommand="FilteringUI_ItemCommand">
<ItemTemplate><asp:LinkButton runat="server" CommandName="<%# Container.DataItem %>" Text="<%# Container.DataItem %>"/></ItemTemplate>
<SeparatorTemplate> | </SeparatorTemplate>
</asp:Repeater></p>
<asp:GridView ID="Lecturers" runat="server" AutoGenerateColumns="false" ShowFooter="true"
    OnRowDataBound="Lecturer_RowDataBound" OnRowDeleting="Lecturer_RowDeleting">
<Columns>
<asp:TemplateField HeaderText="NIP"><ItemTemplate>
<a href="LecturerInformation.aspx?user=<%# Eval("Username") %>"><asp:Label ID="NIPLabel" runat="server" Text='<%# Eval("Username") %>'/></a>
</ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="NIDN" HeaderText="NIDN"/>
<asp:BoundField DataField="FirstName" HeaderText="First name"/>
<asp:BoundField DataField="LastName" HeaderText="Last name"/>
<asp:TemplateField><ItemTemplate>
<asp:LinkButton ID="DeleteButton" runat="server" CommandName="Delete" Text="Delete"/>
</ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<p><asp:LinkButton ID="lnkFirst" runat="server" Text="First" OnClick="lnkFirst_Click"/>
<asp:LinkButton ID="lnkPrev" runat="server" Text="Prev" OnClick="lnkPrev_Click"/>
<asp:LinkButton ID="lnkNext" runat="server" Text="Next" OnClick="lnkNext_Click"/>
<asp:LinkButton ID="lnkLast" runat="server" Text="Last" OnClick="lnkLast_Click"/></p>
<p><a href="AddNewLecturer.aspx">Add a lecturer</a></p>
</form>
</body>
</html>
