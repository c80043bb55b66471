using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

using CrystalDecisions.CrystalReports;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Web;

namespace TestFormatApp
{
    public partial class _Default : System.Web.UI.Page
    {
        /// <summary>
        /// One report instance lives per page object; fillReport rebinds its data on every call
        /// rather than creating a new report.
        /// </summary>
        CRtEmployeeDetails objReport = new CRtEmployeeDetails();

        string strConnection = System.Configuration.ConfigurationManager.ConnectionStrings["dbTestFormatApp"].ConnectionString;

        protected void Page_Load(object sender, EventArgs e)
        {

            // The grid is filled only on first load; after that, postbacks rely on its view
            // state, and each handler refills grid and report itself after changing data. The
            // viewer keeps no report between requests, so the report is filled on every load.
            if (!IsPostBack)
            {
                fillEmployeeGrid();
            }

            fillReport();



        }

        /// <summary>
        /// The report is closed once the page is sent; the next request fills a new one.
        /// </summary>
        protected void Page_Unload(object sender, EventArgs e)
        {
            objReport.Close();
            objReport.Dispose();
        }

        /// <summary>
        /// Mono writes a multi-line text box's text after the writer's indent tabs, and a browser
        /// posts them back as text; a writer without tabs keeps the description as typed.
        /// </summary>
        protected override HtmlTextWriter CreateHtmlTextWriter(System.IO.TextWriter tw)
        {
            return new HtmlTextWriter(tw, string.Empty);
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            SqlConnection conn = new SqlConnection(strConnection);
            SqlCommand cmd = new SqlCommand("InsertEmployee", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@Firstname", SqlDbType.NVarChar, 50)).Value = txtFirstname.Text;
            cmd.Parameters.Add(new SqlParameter("@Lastname", SqlDbType.NVarChar, 50)).Value = txtlastname.Text;
            // The selected value of the post list is sent, so list item values must match what the
            // procedure stores.
            cmd.Parameters.Add(new SqlParameter("@post", SqlDbType.NVarChar, 50)).Value = ddlpost.SelectedValue;
            // Description is capped at 2000 characters to match the procedure parameter.
            cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 2000)).Value = FormatTextControlDesc.Text;

            try
            {
                conn.Open();
                // A SqlException reaches the page, so a failed insert shows an error instead of a
                // refreshed grid and report.
                cmd.ExecuteNonQuery();
            }
            catch (SqlException)
            {
                throw;
            }
            finally
            {
                conn.Close();
                conn.Dispose();
            }

            // Refresh after the connection is released so the new row appears in both grid and
            // report.
            fillEmployeeGrid();

            fillReport();


        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            // Before a grid row is picked there is no ID, so nothing is updated.
            if (lblID.Text == "")
                return;
            SqlConnection conn = new SqlConnection(strConnection);
            SqlCommand cmd = new SqlCommand("UpdateEmployee", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            // The ID comes from the label filled when a grid row was picked; the text is sent as
            // an Int parameter.
            cmd.Parameters.Add(new SqlParameter("@ID", SqlDbType.Int)).Value = lblID.Text;
            cmd.Parameters.Add(new SqlParameter("@Firstname", SqlDbType.NVarChar, 50)).Value = txtFirstname.Text;
            cmd.Parameters.Add(new SqlParameter("@Lastname", SqlDbType.NVarChar, 50)).Value = txtlastname.Text;
            cmd.Parameters.Add(new SqlParameter("@post", SqlDbType.NVarChar, 50)).Value = ddlpost.SelectedValue;
            cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 2000)).Value = FormatTextControlDesc.Text;
            try
            {
                conn.Open();
                // As with an insert, a failed update shows an error.
                cmd.ExecuteNonQuery();
            }
            catch (SqlException)
            {
                throw;
            }
            finally
            {
                conn.Close();
                conn.Dispose();
            }

            // Same refresh as after an insert, so edits show at once.
            fillEmployeeGrid();

            fillReport();
        }

        private void fillEmployeeGrid()
        {
            SqlConnection conn = new SqlConnection(strConnection);
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblEmployeeDetails", conn);
            DataSet ds = new DataSet();
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            try
            {
                sda.Fill(ds);
            }
            catch (SqlException)
            {
            }
            finally
            {

            }

            // When the query fails or the table has no rows the grid is not rebound and keeps
            // whatever view state it had.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                grvEmployeeDetails.DataSource = ds;
                grvEmployeeDetails.DataBind();



            }
        }

        /// <summary>
        /// The grid's update command is used to load the row into the edit form, not to save it;
        /// the save happens in btnUpdate_Click.
        /// </summary>
        protected void grvEmployeeDetails_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // DataKeys holds the employee ID for the row, which later identifies the record to
            // update.
            lblID.Text = grvEmployeeDetails.DataKeys[e.RowIndex].Value.ToString();
            txtFirstname.Text = ((Label)grvEmployeeDetails.Rows[e.RowIndex].FindControl("lblFirstname")).Text;
            txtlastname.Text = ((Label)grvEmployeeDetails.Rows[e.RowIndex].FindControl("lbllastname")).Text;
            // Setting SelectedValue needs the post text to exist among the list items.
            ddlpost.SelectedValue = ((Label)grvEmployeeDetails.Rows[e.RowIndex].FindControl("lblpost")).Text;
            FormatTextControlDesc.Text = ((Label)grvEmployeeDetails.Rows[e.RowIndex].FindControl("lbldesc")).Text;

            fillReport();


        }

        /// <summary>
        /// The data is filled into the typed DataSet1 under the table name the report expects, then
        /// bound to the report and viewer.
        /// </summary>
        private void fillReport()
        {
            SqlConnection conn = new SqlConnection(strConnection);
            SqlCommand objCommand = new SqlCommand("SELECT * FROM tblEmployeeDetails", conn);
            SqlDataAdapter adp = new SqlDataAdapter(objCommand);
            DataSet1 dsData = new DataSet1();
            // Unlike the grid fill, a database error here is not caught and reaches the page.
            adp.Fill(dsData, "tblEmployeeDetails");
            objReport.SetDataSource(dsData.Tables[0]);
            CrystalReportViewer1.ReportSource = objReport;

        }
    }
}
