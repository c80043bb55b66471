using System.Data;

namespace TestFormatApp {
    /// <summary>
    /// The report's data: the employee table as fillReport fills it.
    /// </summary>
    public class DataSet1 : DataSet {
        public DataSet1() {
            DataSetName = "DataSet1";
            DataTable table = Tables.Add("tblEmployeeDetails");
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Firstname", typeof(string));
            table.Columns.Add("Lastname", typeof(string));
            table.Columns.Add("post", typeof(string));
            table.Columns.Add("Description", typeof(string));
        }
    }
}
