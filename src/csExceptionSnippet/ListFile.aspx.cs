using System;
using System.IO;

namespace csExceptionSnippet
{
    /// <summary>
    /// Uploads a posted file into the application root and lists each saved name.
    /// </summary>
    public class WebForm1 : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.ListBox lstFiles;
        protected System.Web.UI.WebControls.Literal litError;
        protected System.Web.UI.WebControls.Button butUpload;
        protected System.Web.UI.HtmlControls.HtmlInputFile filUpload;
        // Extensions that the server runs, compiles or reads as its settings.
        private static readonly string[] serverExtensions = { ".aspx", ".ashx",
            ".asmx", ".asax", ".ascx", ".master", ".rem", ".soap", ".svc", ".config" };

        private void Page_Load(object sender, System.EventArgs e)
        {

        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        // Handler for Click event.
        private void butUpload_Click(object sender, System.EventArgs e)
        {
            // Determine the name of the file on the client.
            string filename = filUpload.PostedFile.FileName;
            // Strip off the path (works on server only).
            filename = Path.GetFileName(filename);
            // The file name is read before the try, so a failure there skips these handlers and
            // the finally.
            try
            {
                // Throw exception if user didn't pass a file.
                if (filUpload.PostedFile.ContentLength == 0)
                    throw new FileNotFoundException();
                // Files land in the application root, so names the server would run, in any letter
                // case, and names already there are refused.
                string path = Request.MapPath(Request.ApplicationPath) +
                    "\\" + filename;
                // Throw exception if the server would run the file or
                // a file of that name is already in the wwwroot.
                if (Array.IndexOf(serverExtensions,
                        Path.GetExtension(filename).ToLowerInvariant()) >= 0 ||
                    File.Exists(path))
                    throw new IOException();
                // Save the file to the server. This operation
                // requires write access to the wwwroot.
                filUpload.PostedFile.SaveAs(path);
                // Only reached after a successful save, so the list holds saved names only.
                lstFiles.Items.Add(filename);
                // Select the most recent item.
                lstFiles.SelectedIndex = lstFiles.Items.Count - 1;
            }
            // Handle more specific errors first.
            catch (FileNotFoundException)
            {
                litError.Text = "<p>The file does not exist.</p>";
            }
            catch (IOException)
            {
                // Also reached for a refused extension or an existing name. FileNotFoundException
                // derives from IOException, so its catch must stay first.
                litError.Text =
                    "<p>The file could not be saved to the server.</p>";
            }
            catch (System.Net.WebException)
            {
                litError.Text =
                    "<p>An Internet error occurred while " +
                    "uploading the file.</p>";
            }
            catch (System.Exception exc)
            {
                litError.Text =
                    "<p>The following error occurred:</p>" +
                    exc.Message + "<br>";
            }
            finally
            {
                // Always reset the File control.
                filUpload.Attributes["value"] = "";
            }
        }

        // The initialization method.
        private void InitializeComponent()
        {
            this.butUpload.Click +=
              new System.EventHandler(this.butUpload_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
