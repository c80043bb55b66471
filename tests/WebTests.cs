/*
 * These end-to-end tests start the program through start.sh on a fresh database, then drive its
 * page with WebClient the way a browser would. Host is an xUnit class fixture, so one running
 * program serves all the tests in WebTests. Post rebuilds the page's form, Field finds generated
 * select names by the text of their options, and Add and Pick chain these to create an employee
 * and load it back. ShowsInGridAndReport checks both the grid and the report's HTML table.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using TestFormatApp;
using Xunit;

/// <summary>
/// The program started the README's way (start.sh) on a database of its own.
/// </summary>
public class Host : IDisposable {
	public const string Url = "http://127.0.0.1:8080/";
	readonly Process process;

	/// <summary>
	/// The constructor walks up from the test output folder to the one holding start.sh. It passes
	/// the new database file through the DB variable and polls Url every 500 ms. Once three minutes
	/// have passed, the first catch filter matches, and the process is stopped before the error is
	/// rethrown.
	/// </summary>
	public Host() {
		var root = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "start.sh"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
		var start = new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = root, UseShellExecute = false };
		start.EnvironmentVariables["DB"] = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
		process = Process.Start(start);
		for (var until = DateTime.Now.AddMinutes(3); ; Thread.Sleep(500)) {
			try {
				new WebClient().DownloadString(Url);
				return;
			} catch (WebException) when (DateTime.Now > until) {
				Dispose();
				throw;
			} catch (WebException) {
			}
		}
	}

	public void Dispose() {
		// The kill command sends SIGTERM, and the process then gets up to ten seconds to exit.
		Process.Start("kill", "-TERM " + process.Id).WaitForExit();
		process.WaitForExit(10000);
	}
}

public class WebTests : IClassFixture<Host> {
	const string Database = "Data Source=127.0.0.1,1433;User ID=TestFormatApp;Password=TestFormatApp";
	/// <summary>
	/// xUnit makes a new instance for each test, so each test has its own first name and can find
	/// its own rows in the shared database.
	/// </summary>
	readonly string name = "N" + Guid.NewGuid().ToString("N").Substring(0, 8);

	/// <summary>
	/// What a browser posts from the page's form, with the given fields changed.
	/// </summary>
	static string Post(string url, string html, params (string name, string value)[] changes) {
		var form = new NameValueCollection();
		foreach (Match input in Regex.Matches(html, "<input ([^>]*)>")) {
			var attributes = Regex.Matches(input.Groups[1].Value, "(\\w+)=\"([^\"]*)\"").Cast<Match>().ToDictionary(a => a.Groups[1].Value, a => HttpUtility.HtmlDecode(a.Groups[2].Value));
			// Hidden and text inputs are posted, but checkboxes only when checked. A text input
			// without a value posts "", and a checked box without one posts "on".
			if (attributes["type"] == "hidden" || attributes["type"] == "text" || attributes.ContainsKey("checked"))
				form[attributes["name"]] = attributes.TryGetValue("value", out var value) ? value : attributes["type"] == "text" ? "" : "on";
		}
		foreach (Match select in Regex.Matches(html, "<select name=\"([^\"]*)\"[\\s\\S]*?</select>")) {
			var option = Regex.Match(select.Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
			// An unselected list posts its first option, as a browser does.
			form[select.Groups[1].Value] = HttpUtility.HtmlDecode((option.Success ? option : Regex.Match(select.Value, "<option value=\"([^\"]*)\"")).Groups[1].Value);
		}
		foreach (Match area in Regex.Matches(html, "<textarea [^>]*name=\"([^\"]*)\"[^>]*>\r?\n?([\\s\\S]*?)</textarea>"))
			form[area.Groups[1].Value] = HttpUtility.HtmlDecode(area.Groups[2].Value);
		// The changes are applied after the form is read, so they override the page's values. A
		// non-success reply makes UploadValues throw a WebException.
		foreach (var change in changes) form[change.name] = change.value;
		return Encoding.UTF8.GetString(new WebClient().UploadValues(url, form));
	}

	/// <summary>
	/// The name of the select whose options hold the text, or of the page's text area.
	/// </summary>
	static string Field(string html, string option) {
		// The negative lookahead keeps the match inside one select, so the option text must belong
		// to that select's own options.
		var pattern = option == null ? "<textarea [^>]*name=\"([^\"]*)\"" : "<select name=\"([^\"]*)\"(?:(?!</select>)[\\s\\S])*" + option;
		return Regex.Match(html, pattern).Groups[1].Value;
	}

	static string Page() => new WebClient().DownloadString(Host.Url);

	/// <summary>
	/// Adds an employee through the page: Manager, size 24, Right, Italic, Navy, underlined.
	/// </summary>
	string Add(string description) {
		var page = Page();
		// FormatTextControl's list names are generated, so they are found through option texts
		// that only that list holds.
		return Post(Host.Url, page, ("txtFirstname", name), ("txtlastname", "Lovelace"), ("ddlpost", "Manager"),
			(Field(page, ">72<"), "24"), (Field(page, ">Justified<"), "3"), (Field(page, ">BoldItalic<"), "2"), (Field(page, ">Navy<"), "crNavy"),
			(Regex.Match(page, "type=\"checkbox\" name=\"([^\"]*)\"").Groups[1].Value, "on"),
			(Field(page, null), description), ("btnAdd", "Add"));
	}

	string Pick(string page) {
		// Without Singleline, "." stops at line breaks, so the btnSelect must follow this test's
		// name on the same HTML line.
		var row = Regex.Match(page, ">" + name + "</span>.*?name=\"([^\"]*btnSelect)\"").Groups[1].Value;
		return Post(Host.Url, page, (row, "Select"));
	}

	static void ShowsInGridAndReport(string page, string first, string post, string description) {
		// This matches the text together with any other text in the same element, up to the next
		// tag.
		string Text(string text) => "[^<]*" + Regex.Escape(text) + "[^<]*<";
		Assert.Matches("<span id=\"grvEmployeeDetails_ctl\\d+_lblFirstname_\\d+\">" + first + "</span>.*<span[^>]*>" + post + "</span>.*<span[^>]*>" + Text(description), page);
		// In the report table the description appears HTML-encoded, after the ID, the names and
		// the post.
		Assert.Matches("<td>\\d+</td><td>" + first + "</td><td>Lovelace</td><td>" + post + "</td><td>" + Text(HttpUtility.HtmlEncode(description)), page);
	}

	[Fact]
	public void OpeningThePageListsTheStoredEmployees() {
		using (var connection = new SqlConnection(Database))
		using (var command = new SqlCommand("InsertEmployee", connection) { CommandType = CommandType.StoredProcedure }) {
			foreach (var value in new[] { ("@Firstname", name), ("@Lastname", "Lovelace"), ("@post", "Tester"), ("@Description", "plain") })
				command.Parameters.AddWithValue(value.Item1, value.Item2);
			connection.Open();
			// The row is inserted straight through the stored procedure, bypassing the page.
			command.ExecuteNonQuery();
		}
		ShowsInGridAndReport(Page(), name, "Tester", "plain");
	}

	[Fact]
	public void AddStoresTheEmployeeWithItsFormattedDescription() {
		var page = Add("Counts & more");
		ShowsInGridAndReport(page, name, "Manager", "#FontSize#24#FontSize##TextAlignment#3#TextAlignment##FontStyle#2#FontStyle#"
			+ "#FontColor#crNavy#FontColor##Underline#True#Underline##data#Counts & more#data#");
		// A fresh GET must show the stored packed description, not only the page that answered the
		// post.
		ShowsInGridAndReport(Page(), name, "Manager", "#FontSize#24#FontSize#");
	}

	[Fact]
	public void PickingARowLoadsTheEmployeeIntoTheForm() {
		var page = Pick(Add("Line one"));
		// The ID comes from the report table, and the form's lblID must show the same one.
		var id = Regex.Match(page, "<td>(\\d+)</td><td>" + name + "</td>").Groups[1].Value;
		Assert.Contains("<span id=\"lblID\">" + id + "</span>", page);
		Assert.Contains("value=\"" + name + "\" name=\"txtFirstname\"", page);
		Assert.Matches("<option selected=\"selected\" value=\"Manager\">", page);
		foreach (var value in new[] { "24", "3", "2", "crNavy" })
			Assert.Matches("<select name=\"FormatTextControlDesc[^\"]*\"(?:(?!</select>)[\\s\\S])*<option selected=\"selected\" value=\"" + value + "\"", page);
		Assert.Matches("checked=\"checked\"", page);
		// The rendered text area starts with a line break, so the text follows "\r\n".
		Assert.Contains(">\r\nLine one</textarea>", page);
	}

	[Fact]
	public void UpdateChangesThePickedEmployee() {
		var page = Pick(Add("Before"));
		var renamed = name + "x";
		page = Post(Host.Url, page, ("txtFirstname", renamed), ("ddlpost", "Developer"), (Field(page, null), "After"), ("btnUpdate", "Update"));
		ShowsInGridAndReport(page, renamed, "Developer", "#data#After#data#");
		Assert.DoesNotContain(">" + name + "<", page);

		// A page loaded fresh has nothing picked, and updating from it must leave the renamed row
		// as it was.
		page = Post(Host.Url, Page(), ("btnUpdate", "Update"));
		ShowsInGridAndReport(page, renamed, "Developer", "#data#After#data#");
	}

	[Fact]
	public void ASaveTheDatabaseRefusesShowsAnError() {
		// The SQL Server stand-in runs SQLite, whose triggers here refuse the first name "Refused"
		using (var connection = new SqlConnection(Database)) {
			connection.Open();
			// Both triggers are sent as one batch through SqlClient.
			new SqlCommand("CREATE TRIGGER RefuseInsert BEFORE INSERT ON tblEmployeeDetails WHEN NEW.Firstname = 'Refused' BEGIN SELECT RAISE(ABORT, 'refused'); END;"
				+ "CREATE TRIGGER RefuseUpdate BEFORE UPDATE ON tblEmployeeDetails WHEN NEW.Firstname = 'Refused' BEGIN SELECT RAISE(ABORT, 'refused'); END", connection).ExecuteNonQuery();
		}
		var error = Assert.Throws<WebException>(() => Post(Host.Url, Page(), ("txtFirstname", "Refused"), ("btnAdd", "Add")));
		// The refused insert must surface as an HTTP 500.
		Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)error.Response).StatusCode);
		var page = Pick(Add("Kept"));
		error = Assert.Throws<WebException>(() => Post(Host.Url, page, ("txtFirstname", "Refused"), ("btnUpdate", "Update")));
		Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)error.Response).StatusCode);
		page = Page();
		// Neither refused save may leave a row behind, and the Kept row keeps its first name.
		Assert.DoesNotContain(">Refused<", page);
		ShowsInGridAndReport(page, name, "Manager", "Kept");
	}

	[Fact]
	public void TheExampleShowsWhatWasTypedAfterThePostback() {
		var url = Host.Url + "example/";
		var page = Post(url, new WebClient().DownloadString(url), ("FormatText1$txtUserData", "Hello & there"), ("btnShow", "Show"));
		Assert.Contains("<span id=\"lblUserName\">Hello &amp; there</span>", page);
		// Both the label and the text area show the posted text HTML-encoded.
		Assert.Contains(">\r\nHello &amp; there</textarea>", page);
	}

	[Fact]
	public void TheCachedReportCreatesANewEmployeeReport() {
		var cached = new CachedCRtEmployeeDetails();
		// Each CreateReport call must give a new CRtEmployeeDetails, not a shared one.
		Assert.NotSame(Assert.IsType<CRtEmployeeDetails>(cached.CreateReport()), cached.CreateReport());
	}
}
