/*
 * Shows and edits one lecturer, chosen by the "user" query-string value, by combining the
 * membership account with its Lecturer row, joined through the provider user key. The first
 * request loads both into the form. Each later handler fetches the membership user again from the
 * same query string, which persists across postbacks, and writes approval, lockout or profile
 * changes back. Results appear as styled HTML in ErrorMessage.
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

public partial class Administrator_Lecturer_LecturerInformation : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Fields are filled only on the first request, so values typed by the user are not
        // overwritten from the database on postback.
        if (!Page.IsPostBack)
        {
         	string username = Request.QueryString["user"];
         	// A missing user value, or a user name the membership store does not know, sends the
         	// browser back to the lecturer list.
         	if (string.IsNullOrEmpty(username))
         	{
         	    Response.Redirect("ViewLecturers.aspx");
         	}
     
         	MembershipUser u = Membership.GetUser(username);
         	if (u == null)
         	{
         	    Response.Redirect("ViewLecturers.aspx");
         	}
     
         	Guid userId = (Guid)u.ProviderUserKey;
         	string connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
            string sqlStatement = "SELECT * FROM Lecturer WHERE UserId=@UserId";
            using (SqlConnection myConnection = new SqlConnection(connectionString))
            {
                myConnection.Open();
                SqlCommand myCommand = new SqlCommand(sqlStatement, myConnection);
       	        myCommand.Parameters.AddWithValue("@UserId", userId);  
                using (SqlDataReader reader = myCommand.ExecuteReader())
                {
                    // Each returned row is copied into the text boxes, so if several rows share
                    // the UserId the last one read wins; with no rows the fields stay blank.
                    while (reader.Read())
                    {
                        NIDN.Text = reader["NIDN"].ToString();
       		            FirstName.Text = reader["FirstName"].ToString();
       		            LastName.Text = reader["LastName"].ToString();
                        Phone.Text = reader["Phone"].ToString();
       		            Address.Text = reader["Address"].ToString(); 
                    }	
                }  
                myCommand.ExecuteNonQuery();
                myConnection.Close();
            }      
       	      
       	    NIP.Text = u.UserName; 
       	    Email.Text = u.Email;
       	    IsApproved.Checked = u.IsApproved;	
       	    DateTime dt = u.LastLockoutDate;
    		
    		// Lockout dates before the year 2000 are displayed as empty rather than as a date.
    		if (dt.Year < 2000)
      		{
        		LastLockedOutDateLabel.Text = string.Empty;
      		}
    		else
      		{
        		LastLockedOutDateLabel.Text = u.LastLockoutDate.ToShortDateString(); 
      		}
       
       	
       	    // Membership.GetUser() with no argument returns the signed-in user. When that is the
       	    // lecturer being viewed, the approval checkbox is disabled, so the account cannot
       	    // change its own approved status here.
       	    if (u.UserName == Membership.GetUser().UserName)
    		{
				IsApproved.Enabled = false;    
    		}
    
    		AccountCreated.Text = u.CreationDate.ToShortDateString();
    		LastPasswordChangedDate.Text = u.LastPasswordChangedDate.ToShortDateString();
    		LockedOutLabel.Visible = u.IsLockedOut;
    		UnlockUserButton.Visible = u.IsLockedOut;
        }       
    }
    
    protected void IsApproved_CheckedChanged(object sender, EventArgs e)
    {
    	string username = Request.QueryString["user"];
        MembershipUser u = Membership.GetUser(username);
        // The checkbox state is written straight to the membership store, independent of the
        // Update button.
        u.IsApproved = IsApproved.Checked;
        Membership.UpdateUser(u); 
    	ErrorMessage.Text = "<div class='response-msg success ui-corner-all'><span>Sucess message</span>The user's approved status has been updated.</div>";
        ErrorMessage.Visible = true;  	      
    }
    
    protected void UnlockUserButton_Click(object sender, EventArgs e)
    {
    	string username = Request.QueryString["user"];
        MembershipUser u = Membership.GetUser(username);

        u.UnlockUser();
        // Disabling the button prevents a second unlock from this page after success.
        UnlockUserButton.Enabled = false;
        ErrorMessage.Text = "<div class='response-msg success ui-corner-all'><span>Sucess message</span>The user account has been unlocked.</div>";
    	ErrorMessage.Visible = true;
    }
    
    protected void CancelUpdate_Click(object sender, EventArgs e)
    {
        Response.Redirect("ViewLecturers.aspx");  	     
    }
    
    protected void UpdateUser_Click(object sender, EventArgs e)
    {
    	string username = Request.QueryString["user"];
        MembershipUser u = Membership.GetUser(username);
        // The check applies only when a new password is entered. With a minimum length of 7, "abc"
        // fails, and a password of any length fails for an unapproved or locked-out account. In
        // those cases nothing is saved, including the Lecturer row.
        if (NewPassword.Text != "" && (NewPassword.Text.Length < Membership.MinRequiredPasswordLength || !u.IsApproved || u.IsLockedOut))
        {
            ErrorMessage.Text = "<div class='response-msg error ui-corner-all'><span>Error message</span>Nothing was updated: a new password needs at least " + Membership.MinRequiredPasswordLength + " characters, and an approved account that is not locked out.</div>";
            ErrorMessage.Visible = true;
            return;
        }
        
        Guid userId = (Guid)u.ProviderUserKey;
        string connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
        string sqlStatement = "UPDATE Lecturer SET NIDN=@NIDN, FirstName=@FirstName, LastName=@LastName, Phone=@Phone, Address=@Address WHERE UserId=@UserId";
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
                 
            myCommand.ExecuteNonQuery();
       	    myConnection.Close();
        }
        
        if (NewPassword.Text != "")
        {
            // Resetting first yields a generated password that ChangePassword accepts as the old
            // one, so the new password is set without knowing the current one.
            string resetPwd = u.ResetPassword();
            u.ChangePassword(resetPwd, NewPassword.Text);
        }
 
        // Email is saved last, through UpdateUser. If this call fails, the Lecturer row and any
        // password change above are already committed.
        u.Email = Email.Text;
        Membership.UpdateUser(u);
 
        ErrorMessage.Text = "<div class='response-msg success ui-corner-all'><span>Sucess message</span>The lecturer has been updated...</div>";
        ErrorMessage.Visible = true;      
    }   
}
