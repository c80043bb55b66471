/*
 * These tests check FormatTextBox's FormatText by rendering it to HTML. They cover its labelled
 * lists and text area, UserName and Text, and the comma lists that fill its selects.
 */
using System.IO;
using System.Web.UI;
using FormatTextBox;
using Xunit;

public class FormatTextTests {
	/// <summary>
	/// FormatTextControlTests also uses this to render a control to a string.
	/// </summary>
	internal static string Render(Control control) {
		var text = new StringWriter();
		control.RenderControl(new HtmlTextWriter(text));
		return text.ToString();
	}

	[Fact]
	public void ShowsTheLabelledListsAndTheTextBoxInsideItsTag() {
		var html = Render(new FormatText { ID = "ft" });
		Assert.StartsWith("<div id=\"ft\">", html);
		foreach (var part in new[] {
			"Font Size:<select name=\"ft$ddlFontSize\"", "<option value=\"72\">72</option>",
			"Font Style:<select", "<option value=\"3\">BoldItalic</option>",
			"Font Color:<select", "<option value=\"555555\">Pink</option>",
			"Text Alignment:<select", "<option value=\"4\">Justified</option>",
			"<textarea", "name=\"ft$txtUserData\"" })
			Assert.Contains(part, html);
	}

	[Fact]
	public void UserNameIsTheTextBoxText() {
		var control = new FormatText { ID = "ft", UserName = "Jane <Doe>" };
		Assert.Equal("Jane <Doe>", control.UserName);
		// UserName is read back unchanged but HTML-encoded inside the text area.
		Assert.Contains("Jane &lt;Doe&gt;</textarea>", Render(control));
	}

	[Fact]
	public void TextFallsBackToTheIdInBrackets() {
		var control = new FormatText { ID = "ft" };
		// With no Text set, the control gives its ID in square brackets.
		Assert.Equal("[ft]", control.Text);
		control.Text = "Notes";
		Assert.Equal("Notes", control.Text);
	}

	[Fact]
	public void AllowedListsDefaultThenStoreTrimmedLowerCaseAndIgnoreNull() {
		var control = new FormatText();
		Assert.Equal("8,9,10,11,12,14,16,18,20,22,24,26,28,36,48,72", control.AllowedFontSize);
		Assert.Equal("Default#0,Left#1,Centered#2,Right#3,Justified#4", control.AllowedTextAlignment);
		Assert.Equal("Black#111111,Red#222222,Green#333333,Yellow#444444,Pink#555555", control.AllowedTextColor);
		Assert.Equal("Regular#0,Italic#1,Bold#2,BoldItalic#3", control.AllowedFontStyle);

		control.AllowedFontSize = " 10 , 12";
		control.AllowedTextAlignment = "Left#1 ,RIGHT#3";
		control.AllowedTextColor = " Red#AA ";
		control.AllowedFontStyle = "Bold#2";
		// Setting null leaves the value set on the line above.
		control.AllowedFontSize = null;
		control.AllowedTextColor = null;
		Assert.Equal("10,12", control.AllowedFontSize);
		Assert.Equal("left#1,right#3", control.AllowedTextAlignment);
		Assert.Equal("red#aa", control.AllowedTextColor);
		Assert.Equal("bold#2", control.AllowedFontStyle);
		var html = Render(control);
		// Only the two stored sizes remain as options, in the order given.
		Assert.Matches("<select[^>]*>\\s*<option value=\"10\">10</option>\\s*<option value=\"12\">12</option>\\s*</select>", html);
		// An entry "red#aa" becomes an option whose text comes before the # and whose value comes
		// after it.
		Assert.Matches("<select[^>]*>\\s*<option value=\"aa\">red</option>\\s*</select>", html);
		// The alignment list no longer offers Justified.
		Assert.DoesNotContain("Justified", html);
	}
}
