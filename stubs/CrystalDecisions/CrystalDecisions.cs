// Stand-in for the Crystal Reports engine and web viewer, which no registry serves: only the
// members that TestFormatApp calls. No .rpt layout is loaded; the viewer shows the rows of the
// report's data source as a plain HTML table.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine {
	/// <summary>
	/// Only a ReportDocument given a DataTable through SetDataSource shows anything in this stub.
	/// Any other ReportSource, such as the .rpt file path the real viewer accepts, renders an empty
	/// table.
	/// </summary>
	public class ReportDocument : Component {
		public virtual string ResourceName { get; set; }
		public virtual bool NewGenerator { get; set; }
		public virtual string FullResourceName { get; set; }
		public ReportDefinition ReportDefinition { get; } = new ReportDefinition();
		internal DataTable DataSource { get; private set; }

		public void SetDataSource(DataTable dataTable) {
			DataSource = dataTable;
		}

		public void Close() {
			DataSource = null;
		}
	}

	public class ReportClass : ReportDocument {
	}

	public class ReportDefinition {
		public List<Section> Sections { get; } = new List<Section>();
	}

	public class Section {
	}
}

namespace CrystalDecisions.Shared {
	public class ExportOptions {
	}

	public class RequestContext {
	}
}

namespace CrystalDecisions.ReportSource {
	public interface ICachedReport {
		bool IsCacheable { get; set; }
		bool ShareDBLogonInfo { get; set; }
		TimeSpan CacheTimeOut { get; set; }
		ReportDocument CreateReport();
		string GetCustomizedCacheKey(RequestContext request);
	}

	public static class CachedReportConstants {
		public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromMinutes(10);
	}
}

namespace CrystalDecisions.Web {
	public class CrystalReportViewer : WebControl {
		public CrystalReportViewer() : base(HtmlTextWriterTag.Table) {
		}

		public object ReportSource { get; set; }

		protected override void RenderContents(HtmlTextWriter writer) {
			var table = (ReportSource as ReportDocument)?.DataSource;
			if (table == null) return;
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			foreach (DataColumn column in table.Columns) {
				writer.RenderBeginTag(HtmlTextWriterTag.Th);
				writer.WriteEncodedText(column.ColumnName);
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
			foreach (DataRow row in table.Rows) {
				writer.RenderBeginTag(HtmlTextWriterTag.Tr);
				foreach (var value in row.ItemArray) {
					writer.RenderBeginTag(HtmlTextWriterTag.Td);
					writer.WriteEncodedText(value.ToString());
					writer.RenderEndTag();
				}
				writer.RenderEndTag();
			}
		}
	}
}
