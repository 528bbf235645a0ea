/*
 * Creates a lecturer account from the form in three steps: a membership user whose user name,
 * initial password and security answer are all the entered NIP; a Lecturer table row linked to
 * that user by its provider key; and membership in the Lecturer role. The status returned by
 * CreateUser picks which styled HTML message goes into ErrorMessage. Only the Success status
 * touches the database and roles.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.Profile;


public partial class Administrator_Lecturer_AddNewLecturer : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void SubmitButton_Click(object sender, EventArgs e)
    {
        // Trimming and comparing lengths catches surrounding whitespace without altering the
        // input: " 123" trims to "123", so the lengths 4 and 3 differ and the submit stops before
        // any account is created.
        string uid = NIP.Text.Trim();
        if (NIP.Text.Length != uid.Length)
      	{
        	ErrorMessage.Text = "<div class='response-msg error ui-corner-all'><span>Error message</span>The NIP cannot contain leading or trailing spaces.</div>";
        	ErrorMessage.Visible = true;
        	return;
      	} 
        MembershipCreateStatus status; 
      	// The NIP is passed as user name, password and password answer, with a fixed question and
      	// the account created approved. The outcome is reported only through status, which the
      	// switch below reads.
      	Membership.CreateUser(NIP.Text, NIP.Text, Email.Text, "What is your NIP ?", NIP.Text, true, out status);

	    switch (status)
      	{
      		case MembershipCreateStatus.Success:
            MembershipUser u = Membership.GetUser(NIP.Text);
            // ProviderUserKey is cast to Guid and becomes the Lecturer row's UserId, the key the
            // information page uses to find this row.
            Guid userId = (Guid)u.ProviderUserKey;
	        string connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
         	string sqlStatement = "INSERT INTO Lecturer(UserId, NIDN, FirstName, LastName, Phone, Address) VALUES(@UserId, @NIDN, @FirstName, @LastName, @Phone, @Address)";
            using (SqlConnection myConnection = new SqlConnection(connectionString))
   	        {
   	            myConnection.Open();
   	            SqlCommand myCommand = new SqlCommand(sqlStatement, myConnection);
   	            myCommand.Parameters.AddWithValue("@UserId", userId); 
   	            myCommand.Parameters.AddWithValue("@NIDN", NIDN.Text);
                myCommand.Parameters.AddWithValue("@FirstName", FirstName.Text);
                myCommand.Parameters.AddWithValue("@LastName", LastName.Text);
                myCommand.Parameters.AddWithValue("@Phone", Phone.Text);  
                myCommand.Parameters.AddWithValue("@Address", Address.Text);
                 
                // If the insert throws, the membership account created above remains and the role
                // assignment below is not reached.
                myCommand.ExecuteNonQuery();
   	            myConnection.Close();
   	        }
          	Roles.AddUserToRole(NIP.Text, "Lecturer");
      		ErrorMessage.Text = "<div class='response-msg success ui-corner-all'><span>Sucess message</span>The lecturer was successfully added!</div>";
      		ErrorMessage.Visible = true;
      		break;
      	case MembershipCreateStatus.DuplicateUserName:
        	ErrorMessage.Text = "<div class='response-msg error ui-corner-all'><span>Error message</span>There already exists a lecturer with this NIP.</div>";
        	ErrorMessage.Visible = true;
        	break;
      	case MembershipCreateStatus.InvalidUserName:
        	ErrorMessage.Text = "<div class='response-msg error ui-corner-all'><span>Error message</span>The NIP you provided is invalid</div>";
        	ErrorMessage.Visible = true;
        	break;
       	case MembershipCreateStatus.DuplicateEmail:
        	ErrorMessage.Text = "<div class='response-msg error ui-corner-all'><span>Error message</span>There already exists a NIP with this email address.</div>";
        	ErrorMessage.Visible = true;
        	break;
      	case MembershipCreateStatus.InvalidEmail:
        	ErrorMessage.Text = "<div class='response-msg error ui-corner-all'><span>Error message</span>The email address you provided in invalid.</div>";
        	ErrorMessage.Visible = true;
        	break;
      	// Any other status, such as a password the provider rejects, ends here without database or
      	// role changes.
      	default:
        	ErrorMessage.Text = "<div class='response-msg error ui-corner-all'><span>Error message</span>There was an unknown error; the user account was NOT created.</div>";
        	ErrorMessage.Visible = true;
        	break;
    	}
    }
    
}
