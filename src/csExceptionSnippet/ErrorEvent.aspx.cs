/*
 * Shows page-level error handling: the button throws, Page_Error stores the message in session
 * state, clears the error and redirects back to this page, and Page_Load then shows and removes
 * the stored message.
 */
using System;

namespace csExceptionSnippet
{
    public class ErrorEvent : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Literal litError;
        protected System.Web.UI.WebControls.Button butError;
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (Session["Error"] != null)
            {
                litError.Text = "<p>The following error occurred:</p>"
                              + Session["Error"].ToString();
                // Removed after it is shown, so a later load of the page does not show the same
                // error again.
                Session["Error"] = null;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        // The initialization method.
        private void InitializeComponent()
        {
            // Handle Control events.
            this.butError.Click +=
              new System.EventHandler(this.butError_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.Error += new System.EventHandler(this.Page_Error);
        }

        private void butError_Click(object sender, System.EventArgs e)
        {
            throw (new FileStorage.UserLoggedOnException());
        }

        private void Page_Error(object sender, EventArgs e)
        {
            // Get last error from the server.
            Exception exc = Server.GetLastError();
            Session["Error"] = exc.Message;
            // Clearing the error stops the exception from going on to application-level error
            // handling.
            Server.ClearError();
            Response.Redirect("ErrorEvent.aspx");
        }
    }
}
