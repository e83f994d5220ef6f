using GenIA.GFormControls;

namespace GenIA;

/// <summary>
/// The parts the blocks build their inputs from (labels, operand panels, radio groups) and the
/// row layout that puts them right of the block's picture. Radio buttons are not G controls, so
/// ProgControl.DoScale and DoEditMode do not reach them: their groups are scaled and enabled here.
/// </summary>
internal static class FlowControlLayout
{
    /// <summary>
    /// The same font as GLabel's, so a group reads like the labels beside it.
    /// </summary>
    private const string GROUP_FONT_NAME = "Segoe UI";
    private const float GROUP_FONT_SIZE = 9f;

    /// <summary>
    /// Room, unscaled, for a radio button's round box and the gap before its text.
    /// </summary>
    private const int CHECK_BOX_SIZE = 20;

    /// <summary>
    /// A label that is sized by the block's layout, not by AutoSize: under Mono, a label that
    /// resizes itself while its block lays it out (GLabel asks its parent for a layout from inside
    /// its own resize) ends up back where the resize started, once the window messages arrive. So
    /// the layout gives it its place and its size at once (PlaceRows, PlaceLabel), and a new text
    /// asks the block for a layout.
    /// </summary>
    public static GLabel CreateLabel(string name)
    {
        var label = new GLabel { Name = name, AutoSize = false };
        label.TextChanged += Label_TextChanged;
        return label;
    }

    private static void Label_TextChanged(object sender, EventArgs e)
    {
        if (sender is Control { Parent: ProgControl owner } && !owner.IsDisposed)
            owner.DoResize();
    }

    /// <summary>
    /// The size a control takes in a row: a label made by CreateLabel fits its text.
    /// </summary>
    public static Size GetLayoutSize(Control control)
    {
        return control is Label { AutoSize: false } label ? label.PreferredSize : control.Size;
    }

    /// <summary>
    /// Puts a label made by CreateLabel at the location, fitted to its text, in one step.
    /// </summary>
    public static void PlaceLabel(Label label, Point location)
    {
        var bounds = new Rectangle(location, GetLayoutSize(label));
        if (label.Bounds != bounds)
            label.Bounds = bounds;
    }

    public static GPanelOperand CreateOperandPanel(string name)
    {
        return new GPanelOperand { Name = name };
    }

    /// <summary>
    /// Sized by ArrangeGroup, like the labels. Its back colour is the block's (ambient): a
    /// transparent one shows, under Mono, whatever lies below the block on the flowchart.
    /// </summary>
    public static RadioButton CreateRadio(string name)
    {
        return new RadioButton { Name = name, AutoSize = false };
    }

    /// <summary>
    /// A container of the block's colour, so each set of radio buttons works as its own group.
    /// </summary>
    public static Panel CreateGroup(string name, params Control[] controls)
    {
        var group = new Panel { Name = name, BorderStyle = BorderStyle.None };
        group.Controls.AddRange(controls);
        return group;
    }

    /// <summary>
    /// Places rows of controls from origin downwards, each row left to right and centred on its
    /// tallest control. Rows whose controls are all null are skipped. Returns the lowest bottom.
    /// </summary>
    public static int PlaceRows(Point origin, int spacing, params Control[][] rows)
    {
        int top = origin.Y;
        int bottom = origin.Y;

        foreach (var row in rows)
        {
            var controls = row.Where(x => x != null).ToList();
            if (controls.Count == 0)
                continue;

            var sizes = controls.Select(GetLayoutSize).ToList();
            int height = sizes.Max(x => x.Height);
            int left = origin.X;
            for (int i = 0; i < controls.Count; i++)
            {
                var bounds = new Rectangle(new Point(left, top + (height - sizes[i].Height) / 2), sizes[i]);
                if (controls[i].Bounds != bounds)
                    controls[i].Bounds = bounds;
                left = bounds.Right + spacing;
            }

            bottom = top + height;
            top = bottom + spacing;
        }

        return bottom;
    }

    /// <summary>
    /// Puts a block's next button under the middle of its picture, in the row of the expand
    /// button, or level with the bottom of its inputs when they reach lower (inputsBottom 0: no
    /// inputs shown). FlwSequential.PlaceDirectionButton takes that bottom from _controlsEdge,
    /// which also holds the button's own earlier place, so a block that got shorter (zoomed out,
    /// a smaller input) would never shrink back.
    /// </summary>
    public static void PlaceNextButton(Control nextButton, Control picture, int rowTop, int inputsBottom)
    {
        int top = inputsBottom > rowTop + nextButton.Height ? inputsBottom - nextButton.Height : rowTop;
        var location = new Point(picture.Left + (picture.Width / 2 - nextButton.Width / 2), top);
        if (nextButton.Location != location)
            nextButton.Location = location;
    }

    /// <summary>
    /// Scales the font of a group's buttons, lines them up and fits the group around them.
    /// </summary>
    public static void ArrangeGroup(Panel group, float scaleFactor, int spacing)
    {
        float size = GROUP_FONT_SIZE * scaleFactor;
        int left = 0;
        int height = 0;

        foreach (Control control in group.Controls)
        {
            if (control.Font.Size != size)
                control.Font = new Font(GROUP_FONT_NAME, size, FontStyle.Regular, GraphicsUnit.Point);

            var bounds = new Rectangle(new Point(left, 0), GetCheckSize(control, scaleFactor));
            if (control.Bounds != bounds)
                control.Bounds = bounds;
            left = bounds.Right + spacing;
            height = Math.Max(height, bounds.Height);
        }

        group.Size = new Size(Math.Max(1, left - spacing), Math.Max(1, height));
    }

    /// <summary>
    /// A plain text box follows the zoom like a GComboBox: scaled font and width.
    /// </summary>
    public static void ScaleTextBox(TextBox textBox, float scaleFactor, int unscaledWidth)
    {
        float size = GROUP_FONT_SIZE * scaleFactor;
        if (textBox.Font.Size != size)
            textBox.Font = new Font(GROUP_FONT_NAME, size, FontStyle.Regular, GraphicsUnit.Point);

        textBox.Width = (int)(unscaledWidth * scaleFactor);
    }

    /// <summary>
    /// A radio button's size from its text and its round box (PreferredSize is not reliable for
    /// a button that does not size itself under Mono).
    /// </summary>
    private static Size GetCheckSize(Control control, float scaleFactor)
    {
        int box = (int)(CHECK_BOX_SIZE * scaleFactor);
        var text = string.IsNullOrEmpty(control.Text) ? Size.Empty : TextRenderer.MeasureText(control.Text, control.Font);

        return new Size(box + text.Width, Math.Max(box, text.Height) + (int)(2 * scaleFactor));
    }

    /// <summary>
    /// Radio groups follow the block's edit mode like the G controls do.
    /// </summary>
    public static void EnableGroups(ProgControl.EditModes editMode, params Panel[] groups)
    {
        foreach (var group in groups)
        {
            if (group != null)
                group.Enabled = (int)editMode >= (int)ProgControl.EditModes.Edit;
        }
    }

    /// <summary>
    /// The operand dropped into the panel, if any.
    /// </summary>
    public static Operand GetOperand(Panel panel)
    {
        return panel?.Controls.OfType<Operand>().FirstOrDefault();
    }

    /// <summary>
    /// The source that the mirror dropped into the panel stands for, when it is of type T.
    /// </summary>
    public static T GetSource<T>(Panel panel) where T : SourceControl
    {
        return (GetOperand(panel) as OpnMirror)?.Source as T;
    }

    /// <summary>
    /// The first input that fails gives the block's error; its message is shown when asked. Each
    /// check is an input and the message for when it is empty (null: the input's own, generic
    /// one); a filled input is checked by the input itself (accepted type, the operand's own
    /// errors). A null input is not in use and is skipped.
    /// </summary>
    public static bool CheckInputsHaveErrors(bool showMessage, params (GPanelOperand Panel, string MissingMessage)[] checks)
    {
        foreach (var (panel, missingMessage) in checks)
        {
            if (panel == null)
                continue;

            if (panel.IsEmpty && !panel.IsOptional && missingMessage != null)
            {
                if (showMessage)
                    Helpers.GeneralHelper.AlertMessage(missingMessage);
                return true;
            }

            if (panel.CheckHasErrors(showMessage))
                return true;
        }

        return false;
    }
}
