/*
 * Lists lecturers in pages of ten through the sp_LecturerRec stored procedure, filtered by a first
 * letter chosen from an A–Z repeater. The current letter and page index live in view state. Each
 * postback handler changes them and calls BindLecturersList, which refetches the page and sets
 * which navigation links show. The code reads the page's rows from the first result set and the
 * total count from the first cell of the second. Deleting a row removes its membership user and
 * rebinds the list.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Administrator_Lecturer_ViewLecturers : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The grid is bound here only on first load. On postback it is rebound by whichever event
        // handler runs.
        if (!this.Page.IsPostBack)
        {
         	BindLecturersList();
        }
            
        // The letter list is rebound on every request from a fixed array.
        BindFilteringUI(); 
    }
    
    private void BindLecturersList()
    {   
        string strConnectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
        SqlConnection myConnection = new SqlConnection(strConnectionString);
        SqlCommand myCommand = new SqlCommand("sp_LecturerRec", myConnection);
        myCommand.CommandType = CommandType.StoredProcedure;
        // The filter letter, or an empty string for All, is passed as @FirstName, along with the
        // zero-based page and the page size.
        myCommand.Parameters.Add("@FirstName", SqlDbType.Char).Value = UsernameToMatch;
        myCommand.Parameters.Add("@pg", SqlDbType.Int).Value = PageIndex; 
        myCommand.Parameters.Add("@pgSize", SqlDbType.Int).Value = PageSize; 
        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = myCommand;
        DataSet ds = new DataSet();
        da.Fill(ds); 
        Lecturers.DataSource = ds;
        Lecturers.DataBind();

        int tot = Convert.ToInt16(ds.Tables[1].Rows[0][0].ToString()); 
        bool isFirstPage = (PageIndex == 0);
        lnkFirst.Visible = !isFirstPage;
        lnkPrev.Visible = !isFirstPage;
        // Integer division gives the zero-based last page: 25 rows give (25-1)/10 = 2, 20 rows
        // give 1, and 0 rows give (-1)/10 = 0. On the only page, Next and Last are therefore
        // hidden.
        int lastPageIndex = (tot - 1) / PageSize;
        bool isLastPage = (PageIndex >= lastPageIndex);
        lnkNext.Visible = !isLastPage;
        lnkLast.Visible = !isLastPage;
        
        // Header and footer sections are set only when data rows were bound, since an empty grid
        // need not create those rows.
        if (Lecturers.Rows.Count > 0)
        {
       	    Lecturers.UseAccessibleHeader = true;
            Lecturers.HeaderRow.TableSection = TableRowSection.TableHeader;
            Lecturers.FooterRow.TableSection = TableRowSection.TableFooter;
        }
        // With no rows, every paging link is hidden and the notice names the letter that matched
        // nothing.
        if (Lecturers.Rows.Count == 0) 
        {
           lnkFirst.Visible = false;
           lnkPrev.Visible = false;
           lnkNext.Visible = false;
           lnkLast.Visible = false;
        	
           NoticeMessage.Text = "<div class='response-msg notice ui-corner-all'><span>Notice message</span>There's no user started with <b>" + UsernameToMatch + "</b></div>";
           NoticeMessage.Visible = true;
        }
    }
    
    private void BindFilteringUI()
    {
        // Define characters list
        string[] strArray = new string[] { "All", "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

        // Bind the list to the FilteringUI repeater control
        FilteringUI.DataSource = strArray;
        FilteringUI.DataBind();       
    }
    
    
    /// <summary>
    /// Held in view state so the filter survives postbacks. An unset value reads as empty, which
    /// means no filter.
    /// </summary>
    private string UsernameToMatch
      {
      get
      {
      	 object o = ViewState["UsernameToMatch"];
         if(o == null)
           return String.Empty;

         return (string)o;
      }

      set
      {
        ViewState["UsernameToMatch"] = value;
      }
   }
    
    protected void FilteringUI_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
        // "All" clears the filter, and every other command name is the letter itself. The page
        // resets to 0 so that a new filter starts at its first page.
        if (e.CommandName == "All")
        {
            UsernameToMatch = String.Empty;
        }
        else
        {
            UsernameToMatch = e.CommandName;
        }
        
        PageIndex = 0;
        BindLecturersList(); 
    }
    
    /// <summary>
    /// Zero-based page number, kept in view state and 0 when unset. Prev and Next move it by one,
    /// relying on the link visibility set in BindLecturersList to keep it in range.
    /// </summary>
    private int PageIndex
    {
        get
        {
            object o = ViewState["PageIndex"];
         	if(o == null)
           	    return 0;
         	return (int)o;
        }
        set
        {
            ViewState["PageIndex"] = value;
        }
    }
    
    private int PageSize
    {
        get
        {
            return 10;
        }
    }
    
    protected void lnkFirst_Click(object sender, EventArgs e)
	{       
		PageIndex = 0;
	    
        BindLecturersList();
    }

	protected void lnkPrev_Click(object sender, EventArgs e)
	{       
		PageIndex = PageIndex - 1;
	    
        BindLecturersList();
	}

	protected void lnkNext_Click(object sender, EventArgs e)
	{   
		PageIndex = PageIndex + 1;
	    
        BindLecturersList();
	}

	protected void lnkLast_Click(object sender, EventArgs e)
	{        
		int tot;
		string strConnectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
        SqlConnection myConnection = new SqlConnection(strConnectionString);
        SqlCommand myCommand = new SqlCommand("sp_LecturerRec", myConnection);
        myCommand.CommandType = CommandType.StoredProcedure;
        myCommand.Parameters.Add("@FirstName", SqlDbType.Char).Value = UsernameToMatch;
        myCommand.Parameters.Add("@pg", SqlDbType.Int).Value = PageIndex; 
        myCommand.Parameters.Add("@pgSize", SqlDbType.Int).Value = PageSize; 
        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = myCommand;
        DataSet ds = new DataSet();
        da.Fill(ds); 
        Lecturers.DataSource = ds;
        Lecturers.DataBind();

        // The total from this query sets PageIndex to the last page, and BindLecturersList then
        // fetches that page.
        tot = Convert.ToInt16(ds.Tables[1].Rows[0][0].ToString()); 
	    PageIndex = (tot - 1) / PageSize;
	    
        BindLecturersList();
	}
	
    protected void Lecturer_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lb_Delete = (LinkButton)e.Row.FindControl("DeleteButton");
            // The client-side confirm returns false when cancelled, which stops the delete
            // postback.
            lb_Delete.Attributes.Add("onClick", "javascript:return confirm('Are you sure you want to delete this user ?')");
        }
    }
    
    protected void Lecturer_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
    	Label userName = Lecturers.Rows[e.RowIndex].FindControl("NIPLabel") as Label;
    	
        // The NIP label in the clicked row supplies the user name. Passing true asks the provider
        // to delete the related membership data as well.
        Membership.DeleteUser(userName.Text, true); 
        
        ErrorMessage.Text = "<div class='response-msg success ui-corner-all'><span>Sucess message</span>The user was successfully deleted!</div>";
        ErrorMessage.Visible = true;
        
        BindLecturersList();       
    }
}
