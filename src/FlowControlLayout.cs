using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;

namespace GenIA;

/// <summary>
/// The parts the blocks build their inputs from (labels, operand panels, radio groups) and the
/// row layout that puts them right of the block's picture. Radio buttons are not G controls, so
/// ProgControl.DoScale and DoEditMode do not reach them: their groups are scaled and enabled here.
/// Also what blocks of different kinds share: flow buttons, captioned pictures, checked runs.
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
    /// Where a block's inputs start: right of its column of buttons (the mark's) and of its
    /// picture.
    /// </summary>
    public static Point GetInputsOrigin(int spacing, Control mark, Control picture)
    {
        return new Point(spacing + mark.Width + spacing + picture.Width + spacing, spacing);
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

            var placed = new (Control, int)[controls.Count];
            int left = origin.X;
            for (int i = 0; i < controls.Count; i++)
            {
                placed[i] = (controls[i], left);
                left += GetLayoutSize(controls[i]).Width + spacing;
            }

            bottom = PlaceRow(top, placed);
            top = bottom + spacing;
        }

        return bottom;
    }

    /// <summary>
    /// Places one row of controls, each at its own left, centred on the tallest one; a label made
    /// by CreateLabel is fitted to its text in the same step. Returns the row's bottom.
    /// </summary>
    public static int PlaceRow(int top, params (Control Control, int Left)[] row)
    {
        var sizes = row.Select(x => GetLayoutSize(x.Control)).ToList();
        int height = sizes.Max(x => x.Height);
        for (int i = 0; i < row.Length; i++)
        {
            var bounds = new Rectangle(new Point(row[i].Left, top + (height - sizes[i].Height) / 2), sizes[i]);
            if (row[i].Control.Bounds != bounds)
                row[i].Control.Bounds = bounds;
        }

        return top + height;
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
                group.Enabled = editMode >= ProgControl.EditModes.Edit;
        }
    }

    /// <summary>
    /// The place, among the radio buttons of one choice, of the last one checked; 0 (the first)
    /// when none is.
    /// </summary>
    public static int GetChoice(params RadioButton[] buttons)
    {
        return Math.Max(Array.FindLastIndex(buttons, x => x.Checked), 0);
    }

    /// <summary>
    /// Checks the radio button at the place among those of one choice, and unchecks the others.
    /// </summary>
    public static void SetChoice(int index, params RadioButton[] buttons)
    {
        for (int i = 0; i < buttons.Length; i++)
            buttons[i].Checked = i == index;
    }

    /// <summary>
    /// Gives the block's labels, check boxes and lists its zoom; ProgControl.DoScale then
    /// scales them.
    /// </summary>
    public static void SetupInputs(Control block, float scaleFactor)
    {
        foreach (Control control in block.Controls)
        {
            switch (control)
            {
                case GLabel label: label.Setup(scaleFactor); break;
                case GCheckBox checkBox: checkBox.Setup(scaleFactor); break;
                case GComboBox comboBox: comboBox.Setup(scaleFactor); break;
            }
        }
    }

    /// <summary>
    /// A button that starts linking the block, in its direction, to the block picked next.
    /// </summary>
    public static GButtonSmall CreateFlowButton(string name, FlowControl block, FlowControl.FlowDirections flowDirection)
    {
        var button = new GButtonSmall { Name = name };
        button.MouseClick += (sender, e) => block.LinkToTarget(flowDirection);
        return button;
    }

    /// <summary>
    /// A flow button shows its direction, or the cancel sign while its link is being edited.
    /// </summary>
    public static void SetFlowButtonImage(GButton button, Image image, bool linkEditing, float scaleFactor)
    {
        button.UnscaledBackgroundImage = linkEditing ? SmallIcons.CancelFlow : image;
        button.DoScale(scaleFactor);
    }

    /// <summary>
    /// Shows the image as the control's background and disposes the one it replaces, unless that
    /// one is shared (a resource image).
    /// </summary>
    public static void ReplaceBackgroundImage(Control control, Image image, Image shared = null)
    {
        var previous = control.BackgroundImage;
        control.BackgroundImage = image;
        if (previous != null && previous != shared)
            previous.Dispose();
    }

    /// <summary>
    /// A copy of the picture with the text written on it in black, centred across, at the top
    /// given or else centred up and down as well. The caller owns the image.
    /// </summary>
    public static Image CreateCaptionedImage(Image picture, string text, Font font, float? top = null)
    {
        Image image = new Bitmap(picture);

        using (var g = Graphics.FromImage(image))
        {
            GraphicsHelper.SetGraphicsQualityForText(g, GraphicsHelper.GraphicsQualities.None, false);
            SizeF size = g.MeasureString(text, font);
            g.DrawString(text, font, Brushes.Black, (image.Width - size.Width) / 2, top ?? (image.Height - size.Height) / 2);
        }

        return image;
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
                    GeneralHelper.AlertMessage(missingMessage);
                return true;
            }

            if (panel.CheckHasErrors(showMessage))
                return true;
        }

        return false;
    }

    /// <summary>
    /// A block's run once its inputs are checked: a block with errors (their message shown) does
    /// not run, and an error while it runs is shown and marks the block; both give failed.
    /// </summary>
    public static T RunChecked<T>(ProgControl block, Func<T> run, T failed)
    {
        try
        {
            if (!block.CheckHasErrors(true))
                return run();

            block.HasErrors = true;
        }
        catch (Exception ex)
        {
            ShowRunError(block, ex);
        }

        return failed;
    }

    /// <summary>
    /// An error while a block runs is shown and marks the block.
    /// </summary>
    public static void ShowRunError(ProgControl block, Exception ex)
    {
        block.HasErrors = true;
        GeneralHelper.AlertMessage(ex.Message);
    }
}
