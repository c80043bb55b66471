/*
 * Renders an ASP.NET composite control made of a bordered table. The first row holds labelled
 * drop-down lists for font size, alignment, style and color, plus an underline check box; the
 * second row holds a multi-line text box. The Text property packs the four selections, the
 * underline flag and the typed text into one string of tag-delimited fields, and unpacks such a
 * string back into the child controls, with GetStringInBetween pulling out each field. Width and
 * Height accept only pixel units and fall back to 560 and 60 pixels, and CreateChildControls sizes
 * the text box from them.
 */
using System;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace FormatBox
{
    /// <summary>
    /// The designer writes this tag when the control is dropped from the toolbox, and Text is
    /// marked as the default property.
    /// </summary>
    [ToolboxData("<{0}:FormatTextControl runat=server></{0}:FormatTextControl>")]
    [DefaultProperty("Text")]
    public class FormatTextControl : CompositeControl
    {
        #region Declaration
        // Declare Controls
        private Label lblFontSize;
        private Label lblTextAlignment;
        private Label lblFontStyle;
        private Label lblFontColor;
        private Label lblUnderline;

        private DropDownList ddlFontSize;
        private DropDownList ddlTextAlignment;
        private DropDownList ddlFontStyle;
        private DropDownList ddlFontColor;

        private CheckBox chkUnderline;

        /// <summary>
        /// Holds the typed text, which Getdata places last in the packed string.
        /// </summary>
        private TextBox txtData;

        // Container
        private Table tblContainer;
        #endregion

        #region "Public Property"
        /// <summary>
        /// Both accessors go through EnsureChildControls, via Getdata and SetData. A null or empty
        /// value is ignored, so assigning one leaves the current text and selections as they were.
        /// </summary>
        public string Text
        {
            get
            {
                return Getdata();

            }

            set
            {

                if (!string.IsNullOrEmpty(value))
                {
                    SetData(value);

                }

            }
        }
        
        [DefaultValue("560px"),
        Category("Layout"),
        Description("Width of the control (in pixels).")]
        public override Unit Width
        {
            get
            {
                // The first read of an unset width stores the 560-pixel default into base.Width,
                // so later reads of base.Width see 560 rather than an empty unit.
                if (base.Width == Unit.Empty)
                    base.Width = Unit.Pixel(560);
                return base.Width;
            }
            set
            {
                
                // Any other unit, such as a percentage, raises an HttpException rather than being
                // converted.
                if (value.Type != UnitType.Pixel)
                    throw new HttpException("Width must be set in pixels");
                
                base.Width = value;
                       
            }
        }

        [DefaultValue("60px"),
        Category("Layout"),
        Description("Height of the control (in pixels).")]
        public override Unit Height
        {
            get
            {
                // As with Width, the 60-pixel default is written into base.Height on first read.
                if (base.Height == Unit.Empty)
                    base.Height = Unit.Pixel(60);
                return base.Height;
            }
            set
            {
                if (value.Type != UnitType.Pixel)
                    throw new HttpException("Height must be set in pixels");
                // Heights below 60 pixels are raised, not rejected: setting 40px stores 60px.
                if (value.Value < 60)
                    value = Unit.Pixel(60);
                base.Height = value;
            }
        }
        #endregion

        #region "Private Function"
        /// <summary>
        /// Builds the packed string in a fixed order, wrapping each value between two copies of its
        /// tag. For example, size 12, alignment 0, style 1, color crRed, underline on and text hi
        /// give
        /// #FontSize#12#FontSize##TextAlignment#0#TextAlignment##FontStyle#1#FontStyle##FontColor#crRed#FontColor##Underline#True#Underline##data#hi#data#.
        /// </summary>
        private  string Getdata()
        {
            String getStr;
            EnsureChildControls();
            // With an empty text box the whole result is empty, whatever the lists and check box
            // show.
            if (txtData.Text != "")
            {

                getStr = "#FontSize#" + this.Font_Size + "#FontSize#";
                getStr += "#TextAlignment#" + this.Text_Alignment + "#TextAlignment#";
                getStr += "#FontStyle#" + this.Font_Style + "#FontStyle#";
                getStr += "#FontColor#" + this.Font_Color + "#FontColor#";
                getStr += "#Underline#" + this.Underline.ToString() + "#Underline#";
                // The text goes last and is written as it stands; SetData reads it up to the last
                // "#data#", so tag names it contains do not cut it short.
                getStr += "#data#" + this.txtData.Text + "#data#";

            }
            else
            {
                getStr = "";
            }
            return getStr;

        }
        /// <summary>
        /// Reverses Getdata. Each formatting field is the text between the first occurrence of its
        /// tag and the next one, and it is handed to the matching property, whose setter ignores
        /// values not in its list.
        /// </summary>
        private void SetData(string getString)
        {
            EnsureChildControls();

            if (!string.IsNullOrEmpty(getString))
            {
                this.Font_Size = GetStringInBetween("#FontSize#", "#FontSize#", getString, false, false)[0];
                this.Text_Alignment = GetStringInBetween("#TextAlignment#", "#TextAlignment#", getString, false, false)[0];
                this.Font_Style = GetStringInBetween("#FontStyle#", "#FontStyle#", getString, false, false)[0];
                this.Font_Color = GetStringInBetween("#FontColor#", "#FontColor#", getString, false, false)[0];
                // A missing tag comes back empty and leaves the current selection or underline
                // unchanged.
                string underline = GetStringInBetween("#Underline#", "#Underline#", getString, false, false)[0];
                if (underline != "")
                    this.Underline = Convert.ToBoolean(underline);
                // Text runs from the first "#data#" marker to the last one, which Getdata writes at
                // the very end, so text that itself contains "#data#" comes back whole; a string
                // with no "#data#" marker at all is plain text.
                int iDataBegin = getString.IndexOf("#data#") + "#data#".Length;
                int iDataEnd = getString.LastIndexOf("#data#");
                // For #data#hi#data# the begin is 6 and the end 8, giving hi. With a single marker
                // the begin lies past the end, so the text box is cleared.
                this.txtData.Text = iDataEnd == -1 ? getString : iDataEnd >= iDataBegin ? getString.Substring(iDataBegin, iDataEnd - iDataBegin) : "";

            }
        }
        #endregion

        #region "Public Properties"

        public bool Underline

        {
            // Reads and writes the check box directly, with no conversion.
            get { return chkUnderline.Checked; }
            set { chkUnderline.Checked = value; }
        }

        /// <summary>
        /// Returns the selected item's value. The setter selects the item whose value matches and
        /// otherwise keeps the current choice; ClearSelection comes first because a DropDownList
        /// with two selected items throws when rendered.
        /// </summary>
        public string Font_Size
        {
            get { return ddlFontSize.SelectedValue; }
            set { ListItem li = ddlFontSize.Items.FindByValue(value); if (li != null) { ddlFontSize.ClearSelection(); li.Selected = true; } }
        }
        /// <summary>
        /// Same pattern as Font_Size, over the alignment codes 0 to 4 built in CreateChildControls.
        /// </summary>
        public string Text_Alignment
        {
            get { return ddlTextAlignment.SelectedValue; }
            set { ListItem li = ddlTextAlignment.Items.FindByValue(value); if (li != null) { ddlTextAlignment.ClearSelection(); li.Selected = true; } }
        }
        /// <summary>
        /// Same pattern as Font_Size, over the style codes 0 to 3.
        /// </summary>
        public string Font_Style
        {
            get { return ddlFontStyle.SelectedValue; }
            set { ListItem li = ddlFontStyle.Items.FindByValue(value); if (li != null) { ddlFontStyle.ClearSelection(); li.Selected = true; } }
        }
        /// <summary>
        /// Same pattern as Font_Size, over color values such as crRed rather than the displayed
        /// names.
        /// </summary>
        public string Font_Color
        {
            get { return ddlFontColor.SelectedValue; }
            set { ListItem li = ddlFontColor.Items.FindByValue(value); if (li != null) { ddlFontColor.ClearSelection(); li.Selected = true; } }
        }



        #endregion

        #region "On Page Build Method"
        /// <summary>
        /// Called by ASP.NET, or through EnsureChildControls, to build the control tree. Every
        /// child field is assigned here, which is why the public accessors need it to have run.
        /// </summary>
        protected override void CreateChildControls()
        {
            tblContainer = new Table();
            tblContainer.BackColor = System.Drawing.Color.AliceBlue;
            tblContainer.BorderColor = System.Drawing.Color.CadetBlue;
            tblContainer.BorderStyle = BorderStyle.Solid;
            tblContainer.BorderWidth = 1;

            // CreateChildControls gives Font_Size, Text_Alignment, Font_Style, Font_Color and
            // Underline their lists, so those properties can only be read or set after this method
            // has run; Text runs it first itself.
            lblFontSize = new Label();
            lblFontSize.Text = "Size :";

            lblTextAlignment = new Label();
            lblTextAlignment.Text = "Alignment :";

            lblFontStyle = new Label();
            lblFontStyle.Text = "Style :";

            lblFontColor = new Label();
            lblFontColor.Text = "Color :";

            lblUnderline = new Label();
            lblUnderline.Text = "Underline :";


            chkUnderline = new CheckBox();

            txtData = new TextBox();
            // The text box is never narrower than 560 pixels; a wider control gets a box 5 pixels
            // narrower than itself, so 700 gives 695. base.Width is read here, not Width, so an
            // unset width counts as 0 and yields 560.
            if (base.Width.Value > 560)
            {
                Int32 textWidth = Convert.ToInt32(base.Width.Value) - 5;
                txtData.Width = Unit.Pixel(textWidth);
            }
            else
            {
                txtData.Width = Unit.Pixel(560);
            }
            // Height is likewise at least 80 pixels, and a taller control leaves 20 pixels for the
            // settings row: 120 gives 100, while the 60-pixel default gives 80.
            if (base.Height.Value > 80)
            {
                Int32 textHeight = Convert.ToInt32(base.Height.Value) - 20;
                txtData.Height = Unit.Pixel(textHeight);
            }
            else
            {
                txtData.Height = Unit.Pixel(80);
            }
           


            txtData.TextMode = TextBoxMode.MultiLine;

            ddlFontSize = new DropDownList();
            ddlFontSize.Items.Add(new ListItem("8", "8"));
            ddlFontSize.Items.Add(new ListItem("9", "9"));
            ddlFontSize.Items.Add(new ListItem("10", "10"));
            ddlFontSize.Items.Add(new ListItem("11", "11"));
            ddlFontSize.Items.Add(new ListItem("12", "12"));
            ddlFontSize.Items.Add(new ListItem("14", "14"));
            ddlFontSize.Items.Add(new ListItem("16", "16"));
            ddlFontSize.Items.Add(new ListItem("18", "18"));
            ddlFontSize.Items.Add(new ListItem("24", "24"));
            ddlFontSize.Items.Add(new ListItem("32", "32"));
            ddlFontSize.Items.Add(new ListItem("48", "48"));
            ddlFontSize.Items.Add(new ListItem("72", "72"));

            if (Font_Size != null)
            {
                ddlFontSize.SelectedValue = Font_Size;
            }



            ddlTextAlignment = new DropDownList();
            ddlTextAlignment.Items.Add(new ListItem("Default", "0"));
            ddlTextAlignment.Items.Add(new ListItem("Left", "1"));
            ddlTextAlignment.Items.Add(new ListItem("Centered", "2"));
            ddlTextAlignment.Items.Add(new ListItem("Right", "3"));
            ddlTextAlignment.Items.Add(new ListItem("Justified", "4"));

            if (Text_Alignment != null)
            {
                ddlTextAlignment.SelectedValue = Text_Alignment;
            }




            ddlFontStyle = new DropDownList();
            ddlFontStyle.Items.Add(new ListItem("Regular", "0"));
            ddlFontStyle.Items.Add(new ListItem("Bold", "1"));
            ddlFontStyle.Items.Add(new ListItem("Italic", "2"));
            ddlFontStyle.Items.Add(new ListItem("BoldItalic", "3"));
            if (Font_Style != null)
            {
                ddlFontStyle.SelectedValue = Font_Style;
            }


            ddlFontColor = new DropDownList();
            ddlFontColor.Items.Add(new ListItem("Black", "crBlack"));
            ddlFontColor.Items.Add(new ListItem("Maroon", "crMaroon"));
            ddlFontColor.Items.Add(new ListItem("Green", "crGreen"));
            ddlFontColor.Items.Add(new ListItem("Navy", "crNavy"));
            ddlFontColor.Items.Add(new ListItem("Red", "crRed"));
            ddlFontColor.Items.Add(new ListItem("Lime", "crLime"));
            ddlFontColor.Items.Add(new ListItem("Yellow", "crYellow"));
            ddlFontColor.Items.Add(new ListItem("Blue", "crBlue"));
            ddlFontColor.Items.Add(new ListItem("Fuchsia", "crFuchsia"));
            ddlFontColor.Items.Add(new ListItem("Aqua", "crAqua"));
            if (Font_Color != null)
            {
                ddlFontColor.SelectedValue = Font_Color;
            }


            TableRow firstRow = new TableRow();
            // The bold 10-point font set on the row styles the five labels, which set no font of
            // their own.
            firstRow.Font.Size = FontUnit.Point(10);
            firstRow.Font.Bold = true;
            firstRow.HorizontalAlign = HorizontalAlign.Left;

            TableCell fontSizeLeftCell = new TableCell();
            fontSizeLeftCell.Width = Unit.Pixel(32);
            fontSizeLeftCell.Controls.Add(lblFontSize);

            TableCell fontSizeRightCell = new TableCell();
            fontSizeRightCell.Width = Unit.Pixel(50);
            fontSizeRightCell.HorizontalAlign = HorizontalAlign.Left;
            fontSizeRightCell.Controls.Add(ddlFontSize);


            TableCell textAlignLeftCell = new TableCell();
            textAlignLeftCell.Controls.Add(lblTextAlignment);

            TableCell textAlignRightCell = new TableCell();
            textAlignRightCell.Controls.Add(ddlTextAlignment);


            TableCell fontStyleLeftCell = new TableCell();
            fontStyleLeftCell.Controls.Add(lblFontStyle);

            TableCell fontStyleRightCell = new TableCell();
            fontStyleRightCell.Controls.Add(ddlFontStyle);

            TableCell fontColorLeftCell = new TableCell();
            fontColorLeftCell.Controls.Add(lblFontColor);

            TableCell fontColorRightCell = new TableCell();
            fontColorRightCell.Controls.Add(ddlFontColor);


            TableCell underlineLeftCell = new TableCell();
            underlineLeftCell.Controls.Add(lblUnderline);

            TableCell underlineRightCell = new TableCell();
            underlineRightCell.HorizontalAlign = HorizontalAlign.Left;
            underlineRightCell.Controls.Add(chkUnderline);



            // Cells go in label and control pairs, giving ten cells in the order size, alignment,
            // style, color, underline.
            firstRow.Cells.Add(fontSizeLeftCell);
            firstRow.Cells.Add(fontSizeRightCell);

            firstRow.Cells.Add(textAlignLeftCell);
            firstRow.Cells.Add(textAlignRightCell);

            firstRow.Cells.Add(fontStyleLeftCell);
            firstRow.Cells.Add(fontStyleRightCell);

            firstRow.Cells.Add(fontColorLeftCell);
            firstRow.Cells.Add(fontColorRightCell);

            firstRow.Cells.Add(underlineLeftCell);
            firstRow.Cells.Add(underlineRightCell);




            TableRow secRow = new TableRow();
            TableCell textBoxCell = new TableCell();
            // Spanning all ten cells of the first row puts the text box under the whole settings
            // row.
            textBoxCell.ColumnSpan = 10;
            textBoxCell.Controls.Add(txtData);
            secRow.Cells.Add(textBoxCell);




            tblContainer.Rows.Add(firstRow);
            tblContainer.Rows.Add(secRow);
            // The table is the control's only direct child; every other control is nested inside
            // it.
            this.Controls.Add(tblContainer);
        }

        /// <summary>
        /// Appends one two-cell row, label on the left and control on the right, to tblContainer.
        /// It can only be called once CreateChildControls has created that table.
        /// </summary>
        private void AddControlsToTable(Label lbl, Control ctrl)
        {
            TableRow row = new TableRow();
            TableCell leftCell = new TableCell();
            TableCell rightCell = new TableCell();

            leftCell.Controls.Add(lbl);
            rightCell.Controls.Add(ctrl);

            row.Cells.Add(leftCell);
            row.Cells.Add(rightCell);

            tblContainer.Rows.Add(row);
        }

       
        #endregion
        /// <summary>
        /// Returns two strings: the text between the first strBegin and the next strEnd after it,
        /// and whatever follows that strEnd. For #FontSize#12#FontSize#rest it returns 12 and rest.
        /// When strBegin is absent, the first is empty and the second is the whole source; when
        /// only strEnd is missing, both are empty.
        /// </summary>
        private String[] GetStringInBetween(string strBegin,
                    string strEnd,
                    string strSource,
                    bool includeBegin,
                    bool includeEnd)
        {
            String[] result = { "", "" };


            int iIndexOfBegin = strSource.IndexOf(strBegin);
            if (iIndexOfBegin != -1)
            {

                // Stepping back by the tag length makes the following Substring start at the tag
                // itself, keeping it in the result; the callers here pass false for both flags.
                if (includeBegin)
                    iIndexOfBegin -= strBegin.Length;

                strSource = strSource.Substring(iIndexOfBegin + strBegin.Length);

                // The search for strEnd starts after strBegin, so identical begin and end tags
                // still pair up correctly.
                int iEnd = strSource.IndexOf(strEnd);
                if (iEnd != -1)
                {
                    if (includeEnd)
                        iEnd += strEnd.Length;

                    result[0] = strSource.Substring(0, iEnd);

                    // When strEnd closes the source, the remainder stays empty.
                    if (iEnd + strEnd.Length < strSource.Length)
                        result[1] = strSource.Substring(iEnd + strEnd.Length);
                }
            }
            else
                result[1] = strSource;

            return result;
        }


    }
}
