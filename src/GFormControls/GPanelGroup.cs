namespace GenIA.GFormControls;

/// <summary>
/// A borderless, see-through panel that groups related controls, chiefly radio buttons: the
/// radios inside one group are exclusive among themselves only. Edit mode and zoom are passed on to
/// the scalable children, so a group can also sit inside a block.
/// </summary>
public class GPanelGroup : GPanel
{
    public GPanelGroup()
    {
        BackColor = Color.Transparent;
        BorderStyle = BorderStyle.None;
    }

    public override void DoEditMode(ProgControl.EditModes editMode)
    {
        base.DoEditMode(editMode);

        foreach (Control control in Controls)
        {
            switch (control)
            {
                case GButton gButton: gButton.DoEditMode(editMode); break;
                case GCheckBox gCheckBox: gCheckBox.DoEditMode(editMode); break;
                case GComboBox gComboBox: gComboBox.DoEditMode(editMode); break;
                case GLabel gLabel: gLabel.DoEditMode(editMode); break;
                case GPanel gPanel: gPanel.DoEditMode(editMode); break;
                // Plain radios and boxes follow the same rule as the G controls: editable from
                // Edit mode on.
                case RadioButton or CheckBox or TextBoxBase: control.Enabled = IsEditable; break;
            }
        }
    }

    public override void DoScale(float scaleFactor)
    {
        _scaleFactor = scaleFactor;

        foreach (Control control in Controls)
        {
            switch (control)
            {
                case GButton gButton: gButton.DoScale(scaleFactor); break;
                case GCheckBox gCheckBox: gCheckBox.DoScale(scaleFactor); break;
                case GComboBox gComboBox: gComboBox.DoScale(scaleFactor); break;
                case GLabel gLabel: gLabel.DoScale(scaleFactor); break;
                case GPanel gPanel: gPanel.DoScale(scaleFactor); break;
            }
        }

        // A group designed with an unscaled size follows the zoom; one without keeps its size.
        if (_unscaledSize != Size.Empty)
            Size = new Size((int)(_unscaledSize.Width * scaleFactor), (int)(_unscaledSize.Height * scaleFactor));
    }
}
