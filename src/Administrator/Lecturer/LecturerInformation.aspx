<%@ Page Language="C#" CodeFile="LecturerInformation.aspx.cs" Inherits="Administrator_Lecturer_LecturerInformation" %>
<html>
<head><title>Lecturer</title></head>
<body>
<form runat="server">
<h1>Lecturer <asp:Label ID="NIP" runat="server"/></h1>
<asp:Label ID="ErrorMessage" runat="server" Visible="false" EnableViewState="false"/>
<p>NIDN: <asp:TextBox ID="NIDN" runat="server"/></p>
<p>First name: <asp:TextBox ID="FirstName" runat="server"/></p>
<p>Last name: <asp:TextBox ID="LastName" runat="server"/></p>
<p>Phone: <asp:TextBox ID="Phone" runat="server"/></p>
<p>Address: <asp:TextBox ID="Address" runat="server"/></p>
<p>E-mail: <asp:TextBox ID="Email" runat="server"/></p>
<p>New password (leave empty to keep it): <asp:TextBox ID="NewPassword" runat="server" TextMode="Password"/></p>
<p><asp:CheckBox ID="IsApproved" runat="server" Text="Approved" AutoPostBack="true" OnCheckedChanged="IsApproved_CheckedChanged"/></p>
<p>Account created: <asp:Label ID="AccountCreated" runat="server"/><br/>
Password last changed: <asp:Label ID="LastPasswordChangedDate" runat="server"/><br/>
Last locked out: <asp:Label ID="LastLockedOutDateLabel" runat="server"/></p>
<p><asp:Label ID="LockedOutLabel" runat="server" Text="This account is locked out."/>
<asp:Button ID="UnlockUserButton" runat="server" Text="Unlock" OnClick="UnlockUserButton_Click"/></p>
<p><asp:Button ID="UpdateUser" runat="server" Text="Update" OnClick="UpdateUser_Click"/>
<asp:Button ID="CancelUpdate" runat="server" Text="Cancel" OnClick="CancelUpdate_Click"/></p>
</form>
</body>
</html>
