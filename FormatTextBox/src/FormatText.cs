using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Security;

// ReSharper disable once CheckNamespace
namespace FormatTextBox {
	/// <summary>
	/// Class FormatText.
	/// implements the <see cref="System.Web.UI.WebControls.CompositeControl" />
	/// </summary>
	/// <seealso cref="System.Web.UI.WebControls.CompositeControl" />
	[
	ToolboxData("<{0}:FormatText runat=server></{0}:FormatText>"),
	DefaultProperty("Text")
	]
	public class FormatText : CompositeControl {
		#region Attributes

		/// <summary>
		/// The default font size
		/// </summary>
		protected const string defaultFontSize = "8,9,10,11,12,14,16,18,20,22,24,26,28,36,48,72";

		/// <summary>
		/// The default text alignment
		/// </summary>
		protected const string defaultTextAlignment = "Default#0,Left#1,Centered#2,Right#3,Justified#4";

		/// <summary>
		/// The default text color
		/// </summary>
		protected const string defaultTextColor = "Black#111111,Red#222222,Green#333333,Yellow#444444,Pink#555555";

		/// <summary>
		/// The default font style
		/// </summary>
		protected const string defaultFontStyle = "Regular#0,Italic#1,Bold#2,BoldItalic#3";

		/// <summary>
		/// The text area
		/// </summary>
		private TextBox txtUserData;

		/// <summary>
		/// The DDL font size
		/// </summary>
		private DropDownList ddlFontSize;

		/// <summary>
		/// The DDL font style
		/// </summary>
		private DropDownList ddlFontStyle;

		/// <summary>
		/// The DDL font color
		/// </summary>
		private DropDownList ddlFontColor;

		/// <summary>
		/// The DDL text alignment
		/// </summary>
		private DropDownList ddlTextAlignment;

		#endregion


		#region Properties

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		/// <value>The text.</value>
		[
		Localizable(true),
		Bindable(true),
		Category("Appearance"),
		DefaultValue(""),
		]
		public string Text {
			get {
				// An unset Text falls back to the control ID in brackets, e.g. "[FormatText1]",
				// which helps spot the control at design time.
				return (string)ViewState["Text"] ?? ("[" + ID + "]");
			}

			set { ViewState["Text"] = value; }
		}

		/// <summary>
		/// Gets or sets the name of the user.
		/// </summary>
		/// <value>The name of the user.</value>
		public string UserName {
			// UserName reads and writes the multi-line text box, not ViewState, so the child
			// controls must exist first; the box keeps its own posted value.
			get {
				EnsureChildControls();
				return txtUserData.Text;
			}
			set {
				EnsureChildControls();
				txtUserData.Text = value;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Creates the child controls.
		/// </summary>
		protected override void CreateChildControls() {
			// Fixed IDs keep posted values and view state matched to the same child controls on
			// every postback.
			txtUserData = new TextBox();
			txtUserData.Width = 600;
			txtUserData.TextMode = TextBoxMode.MultiLine;
			txtUserData.ID = "txtUserData";
			Controls.Add(txtUserData);


			ddlFontSize = new DropDownList();
			// Each list posts back as soon as its selection changes, so the page reloads on every
			// choice.
			ddlFontSize.AutoPostBack = true;
			ddlFontSize.Width = 40;
			ddlFontSize.Height = 18;
			ddlFontSize.ID = "ddlFontSize";
			// The lists are filled from the Allowed* properties, which give the default constants
			// while unset.
			fillddl("1", ddlFontSize);
			Controls.Add(ddlFontSize);

			ddlFontStyle = new DropDownList();
			ddlFontStyle.Width = 70;
			ddlFontStyle.Height = 18;
			ddlFontStyle.AutoPostBack = true;
			ddlFontStyle.ID = "ddlFontstyle";
			fillddl("2", ddlFontStyle);
			Controls.Add(ddlFontStyle);


			ddlFontColor = new DropDownList();
			ddlFontColor.Width = 70;
			ddlFontColor.Height = 18;
			ddlFontColor.AutoPostBack = true;
			ddlFontColor.ID = "ddlFontColor";
			fillddl("4", ddlFontColor);
			Controls.Add(ddlFontColor);


			ddlTextAlignment = new DropDownList();
			ddlTextAlignment.Width = 70;
			ddlTextAlignment.Height = 18;
			ddlTextAlignment.AutoPostBack = true;
			ddlTextAlignment.ID = "ddlTextAlignment";
			fillddl("3", ddlTextAlignment);
			Controls.Add(ddlTextAlignment);
			// Children are added before the base call, so the order here is the order they sit in
			// the control tree.
			base.CreateChildControls();
		}

		/// <summary>
		/// Renders the contents.
		/// </summary>
		/// <param name="writer">The writer.</param>
		protected override void RenderContents(HtmlTextWriter writer) {
			// The drop-downs and the text box go into two left-floated divs so they sit side by
			// side inside the outer tag.
			writer.AddStyleAttribute("float", "left");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			// Each label's for attribute uses the child's ClientID, which is only final once the
			// control is in the tree; the list is rendered inside its label.
			writer.AddAttribute(HtmlTextWriterAttribute.For, ddlFontSize.ClientID);
			writer.RenderBeginTag(HtmlTextWriterTag.Label);
			writer.Write("Font Size:");
			ddlFontSize.RenderControl(writer);
			writer.RenderEndTag();
			writer.AddAttribute(HtmlTextWriterAttribute.For, ddlFontStyle.ClientID);
			writer.RenderBeginTag(HtmlTextWriterTag.Label);
			writer.Write("Font Style:");
			ddlFontStyle.RenderControl(writer);
			writer.RenderEndTag();
			writer.AddAttribute(HtmlTextWriterAttribute.For, ddlFontColor.ClientID);
			writer.RenderBeginTag(HtmlTextWriterTag.Label);
			writer.Write("Font Color:");
			ddlFontColor.RenderControl(writer);
			writer.RenderEndTag();
			writer.AddAttribute(HtmlTextWriterAttribute.For, ddlTextAlignment.ClientID);
			writer.RenderBeginTag(HtmlTextWriterTag.Label);
			writer.Write("Text Alignment:");
			ddlTextAlignment.RenderControl(writer);
			writer.RenderEndTag();
			writer.RenderEndTag();
			writer.AddStyleAttribute("float", "left");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			// Padding is added just before the text box renders, so it applies to the text box
			// element, not to the div.
			writer.AddStyleAttribute(HtmlTextWriterStyle.Padding, "3px");
			txtUserData.RenderControl(writer);
			writer.RenderEndTag();
		}

		/// <summary>
		/// Gets System.Web.UI.HtmlTextWriterTag   value that corresponds to this Web server control. This property is used primarily by control developers.
		/// </summary>
		/// <value>One of the <see cref="T:System.Web.UI.HtmlTextWriterTag" /> enumeration values.</value>
		protected override HtmlTextWriterTag TagKey {
			// The outer element is a div, as the contents are divs and labels, not table rows.
			get { return HtmlTextWriterTag.Div; }
		}

		/// <summary>
		/// The table control
		/// </summary>
		private readonly Table tblControl = new Table();

		/// <summary>
		/// Fills the DDL.
		/// </summary>
		/// <param name="flag">The flag.</param>
		/// <param name="ddlfill">The DDL fill.</param>
		private void fillddl(string flag, DropDownList ddlfill) {
			// Picks the list by flag: "1" sizes, "2" styles, "3" alignments, "4" colours. Any
			// other flag leaves the string empty, so the size branch is skipped and the other
			// branch fails on the missing '#' part.
			string sTemp = "";

			switch (flag) {
				case "1":
					sTemp = AllowedFontSize;
					break;

				case "2":
					sTemp = AllowedFontStyle;
					break;

				case "3":
					sTemp = AllowedTextAlignment;
					break;

				case "4":
					sTemp = AllowedTextColor;
					break;

				default:
					break;
			}

			// Split items in an array
			if (flag == "1") {
				// Sizes carry no '#' value, so each entry is both the shown text and the posted
				// value.
				var items = sTemp.Split(',');

				foreach (var item in items) {
					ddlfill.Items.Add(new ListItem(item));
				}
			} else {
				// Each entry must be "Label#Value"; an entry without '#' has no second part and
				// throwing on strVal[1] stops child control creation.
				var items = sTemp.Split(',');

				foreach (var item in items) {
					var strVal = item.Split('#');
					ddlfill.Items.Add(new ListItem(strVal[0], strVal[1]));
				}
			}
		}

		/// <summary>
		/// Gets or sets a comma-delimited list of values that the user can set in the font size field.
		/// </summary>
		/// <value>A comma-delimited list of allowed font size values.</value>
		[
		Description("Comma delimited list of allowed Font Size."),
		Category("Behavior"),
		DefaultValue(defaultFontSize),
		]
		public string AllowedFontSize {
			// A missing value is written back to view state on first read, so later reads return
			// the same default string.
			get {
				if (ViewState["AllowedFontSize"] == null) {
					ViewState["AllowedFontSize"] = defaultFontSize;
				}
				return (string)ViewState["AllowedFontSize"];
			}
			// Entries are trimmed and lower-cased before storing, so " Red#AA " is stored as
			// "red#aa"; a null assignment is ignored and the previous value stays.
			set {
				if (value != null) {
					var list = value.Split(',');
					// Split always returns at least one element, so this check passes even for an
					// empty string, which is stored as "".
					if (list.Length > 0)
						ViewState["AllowedFontSize"] = BuildCommaDelimitedStringFromList(list, true);
					// Only this setter asks for control state to be saved; the other Allowed*
					// setters rely on view state alone.
					this.SaveControlState();
				}
			}
		}

		/// <summary>
		/// Gets or sets the allowed text alignment.
		/// </summary>
		/// <value>The allowed text alignment.</value>
		[
		Description("Comma delimited list of allowed Text Alignment."),
		Category("Behavior"),
		DefaultValue(defaultTextAlignment),
		]
		public string AllowedTextAlignment {
			get {
				if (ViewState["AllowedTextAlignment"] == null) {
					ViewState["AllowedTextAlignment"] = defaultTextAlignment;
				}
				return (string)ViewState["AllowedTextAlignment"];
			}
			set {
				if (value != null) {
					var list = value.Split(',');
					if (list.Length > 0)
						ViewState["AllowedTextAlignment"] = BuildCommaDelimitedStringFromList(list, true);
				}
			}
		}

		/// <summary>
		/// Gets or sets the allowed text color.
		/// </summary>
		/// <value>The allowed text color.</value>
		[
		Description("Comma delimited list of allowed Text Color."),
		Category("Behavior"),
		DefaultValue(defaultTextColor),
		]
		public string AllowedTextColor {
			get {
				if (ViewState["AllowedTextColor"] == null) {
					ViewState["AllowedTextColor"] = defaultTextColor;
				}
				return (string)ViewState["AllowedTextColor"];
			}
			set {
				if (value != null) {
					var list = value.Split(',');
					if (list.Length > 0)
						ViewState["AllowedTextColor"] = BuildCommaDelimitedStringFromList(list, true);
				}
			}
		}

		/// <summary>
		/// Gets or sets the allowed font style.
		/// </summary>
		/// <value>The allowed font style.</value>
		[
		Description("Comma delimited list of allowed Font Style."),
		Category("Behavior"),
		DefaultValue(defaultFontStyle),
		]
		public string AllowedFontStyle {
			get {
				if (ViewState["AllowedFontStyle"] == null) {
					ViewState["AllowedFontStyle"] = defaultFontStyle;
				}
				return (string)ViewState["AllowedFontStyle"];
			}
			set {
				if (value != null) {
					var list = value.Split(',');
					if (list.Length > 0)
						ViewState["AllowedFontStyle"] = BuildCommaDelimitedStringFromList(list, true);
				}
			}
		}

		/// <summary>
		/// Builds a comma-delimited string from a list of elements.
		/// </summary>
		/// <param name="list">The list.</param>
		/// <param name="forceLowerCase">if set to <c>true</c> [force lower case].</param>
		/// <returns>System.String.</returns>
		protected string BuildCommaDelimitedStringFromList(string[] list, bool forceLowerCase) {
			// An empty list gives an empty string; commas are only placed between entries, never
			// leading or trailing.
			var commaDelimitedString = string.Empty;
			for (var i = 0; i < list.Length; i++) {
				if (i > 0) commaDelimitedString += ",";
				var val = list[i].Trim();
				// Lower-casing uses the invariant culture so the stored text does not depend on
				// the server culture.
				if (forceLowerCase) val = val.ToLowerInvariant();
				commaDelimitedString += val;
			}
			return commaDelimitedString;
		}
		#endregion
	}
}
