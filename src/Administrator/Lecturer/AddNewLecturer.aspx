<%@ Page Language="C#" CodeFile="AddNewLecturer.aspx.cs" Inherits="Administrator_Lecturer_AddNewLecturer" %>
<html>
<head><title>Add a lecturer</title></head>
<body>
<form runat="server">
<h1>Add a lecturer</h1>
<asp:Label ID="ErrorMessage" runat="server" Visible="false" EnableViewState="false"/>
<p>NIP (the sign-in name and first password): <asp:TextBox ID="NIP" runat="server"/></p>
<p>E-mail: <asp:TextBox ID="Email" runat="server"/></p>
<p>NIDN: <asp:TextBox ID="NIDN" runat="server"/></p>
<p>First name: <asp:TextBox ID="FirstName" runat="server"/></p>
<p>Last name: <asp:TextBox ID="LastName" runat="server"/></p>
<p>Phone: <asp:TextBox ID="Phone" runat="server"/></p>
<p>Address: <asp:TextBox ID="Address" runat="server"/></p>
<p><asp:Button ID="SubmitButton" runat="server" Text="Add" OnClick="SubmitButton_Click"/>
<a href="ViewLecturers.aspx">Lecturers</a></p>
</form>
</body>
</html>
