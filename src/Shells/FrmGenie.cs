// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class FrmGenie : Form
{
    public enum DialogButtons { None, OK, YesNo, YesNoCancel }
    public FrmGenie(string message, FrmGenie.DialogButtons buttons, FrmGenie.DialogIcons icon) => throw new NotImplementedException();
    public static DialogResult Show(string message, FrmGenie.DialogButtons buttons, FrmGenie.DialogIcons icon) => throw new NotImplementedException();
    public void SetNewLocation() => throw new NotImplementedException();
    public void SetProgressBar(int maxValue) => throw new NotImplementedException();
    public enum DialogIcons { None, Exclamation, Question }
}
