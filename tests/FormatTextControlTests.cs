/*
 * These tests check FormatBox's FormatTextControl through its properties and through HTML rendered
 * by FormatTextTests.Render. They cover the lists and text box it shows, how its Text packs and
 * restores the chosen formatting, and the units and limits its Width and Height accept. Packed
 * holds each setting between two copies of its #Name# tag, with the typed words last between
 * #data# tags.
 */
using System.Web;
using System.Web.UI.WebControls;
using FormatBox;
using Xunit;

public class FormatTextControlTests {
	const string Packed = "#FontSize#24#FontSize##TextAlignment#3#TextAlignment##FontStyle#2#FontStyle#"
		+ "#FontColor#crNavy#FontColor##Underline#True#Underline##data#Dear reader#data#";

	// Its lists exist once its child controls are made, as a page makes them
	static FormatTextControl Create(int width = 0, int height = 0) {
		var control = new FormatTextControl();
		if (width > 0) control.Width = Unit.Pixel(width);
		if (height > 0) control.Height = Unit.Pixel(height);
		Assert.NotEmpty(control.Controls);
		return control;
	}

	[Fact]
	public void ShowsListsUnderlineAndATextBoxSizedFromTheControl() {
		// At 700 by 120 the control expects a 695 by 100 text box, and at 500 by 70 it expects 560
		// by 80, so the box size is not a fixed offset from the control's size.
		var html = FormatTextTests.Render(Create(700, 120));
		foreach (var part in new[] {
			"Size :", "<option value=\"72\">72</option>", "Alignment :", "<option value=\"4\">Justified</option>",
			"Style :", "<option value=\"3\">BoldItalic</option>", "Color :", "<option value=\"crAqua\">Aqua</option>",
			"Underline :", "type=\"checkbox\"", "height:100px;width:695px;" })
			Assert.Contains(part, html);
		Assert.Contains("height:80px;width:560px;", FormatTextTests.Render(Create(500, 70)));
	}

	[Fact]
	public void PackedTextRestoresEverySelectionInAnotherControl() {
		var first = Create();
		first.Text = Packed;
		Assert.Equal(Packed, first.Text);

		var second = Create();
		second.Text = first.Text;
		Assert.Equal(("24", "3", "2", "crNavy", true), (second.Font_Size, second.Text_Alignment, second.Font_Style, second.Font_Color, second.Underline));
		Assert.Contains("Dear reader</textarea>", FormatTextTests.Render(second));

		// A control built without Create, before its child controls exist, must still give back
		// the same packed Text.
		Assert.Equal(Packed, new FormatTextControl { Text = Packed }.Text);
		// A #data# tag inside the words must survive the round trip unchanged.
		var tagged = Packed.Replace("Dear reader", "Reads #data# as text");
		second.Text = tagged;
		Assert.Equal(tagged, second.Text);
	}

	[Fact]
	public void EmptyBoxReadsEmptyAndEmptyOrUnknownValuesChangeNothing() {
		Assert.Equal("", new FormatTextControl().Text);
		var control = Create();
		control.Font_Color = "crRed";
		Assert.Equal("", control.Text);

		control.Text = Packed;
		// An empty Text changes nothing, so the earlier packed value still reads back.
		control.Text = "";
		Assert.Equal(Packed, control.Text);

		// Size 25 and a color without the cr prefix are not in the lists, so the earlier 24 and
		// crNavy stay selected.
		control.Text = Packed.Replace("#24#", "#25#").Replace("crNavy", "Navy");
		Assert.Equal(("24", "crNavy"), (control.Font_Size, control.Font_Color));

		// Text with no tags replaces only the words and keeps the formatting set earlier.
		control.Text = "Plain words";
		Assert.Equal(Packed.Replace("Dear reader", "Plain words"), control.Text);
	}

	[Fact]
	public void WidthAndHeightTakePixelsOnlyAndHeightIsAtLeast60() {
		var control = new FormatTextControl();
		Assert.Throws<HttpException>(() => control.Width = Unit.Percentage(50));
		Assert.Throws<HttpException>(() => control.Height = Unit.Point(80));
		// A height below 60 pixels is raised to 60.
		control.Height = Unit.Pixel(40);
		Assert.Equal(Unit.Pixel(60), control.Height);
	}
}
