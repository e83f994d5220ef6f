using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Makes the run go on from the block of this flowchart that carries the chosen destination
/// mark. It has no next link, so it draws no arrow.
/// </summary>
public class SeqLogicGoto : FlwSequential, SrcFlowchart.IFlowRouter
{
    #region Properties

    protected GLabel LblDestinationMark;
    protected GComboBox CboDestinationMark;
    protected GButtonSmall BtnGoto;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqLogicGoto Placeholder { get; set; } = new SeqLogicGoto();

    private string _gotoDestinationMark;
    private bool _isFillingMarks;

    /// <summary>
    /// The destination mark (FlowControl.DestinationMark) of the block the run goes on from.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string GotoDestinationMark
    {
        get => _gotoDestinationMark;
        set
        {
            _gotoDestinationMark = value;
            FillDestinationMarks();
        }
    }

    /// <summary>
    /// The block of this flowchart that carries the mark, or null.
    /// </summary>
    public FlowControl DestinationFlowControl =>
        _gotoDestinationMark == null || Parent == null
            ? null
            : FlowControls.Find(x => x != this && x.Parent == Parent && x.DestinationMark == _gotoDestinationMark);

    /// <summary>
    /// A mark in the list, shown with the kind of block that carries it.
    /// </summary>
    private sealed class MarkItem
    {
        public string Mark { get; init; }
        public string Text { get; init; }
        public override string ToString() => Text;
    }

    #endregion

    #region Constructors

    public SeqLogicGoto()
    {
        InitializeComponent();
    }

    public SeqLogicGoto(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
    }

    [JsonConstructor]
    public SeqLogicGoto(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, string gotoDestinationMark)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        InitializeComponent();
        GotoDestinationMark = gotoDestinationMark;
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this, ("GotoDestinationMark", GotoDestinationMark));
    }

    public static SeqLogicGoto FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqLogicGoto>(jsonString);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion)
    {
        return strJson;
    }

    #endregion

    #region Events

    private void CboDestinationMark_DropDown(object sender, EventArgs e)
    {
        FillDestinationMarks();
    }

    private void CboDestinationMark_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (_isFillingMarks || CboDestinationMark.SelectedItem is not MarkItem item)
            return;

        _gotoDestinationMark = item.Mark;
        if (!_isReadyToUse)
            return;

        HasErrors = CheckHasErrors();
        IsConnected = CheckIsConnected();
    }

    /// <summary>
    /// Shows the destination block.
    /// </summary>
    private void BtnGoto_MouseClick(object sender, MouseEventArgs e)
    {
        var destination = DestinationFlowControl;
        if (destination == null)
        {
            CheckHasErrors(true);
            return;
        }

        destination.Select();
        destination.ScrollIntoView();
    }

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        if (DestinationFlowControl != null)
            return false;

        if (showMessage)
            GeneralHelper.AlertMessage(MessageStrings.SeqLogicGoto_CboDestinationMark_Missing);
        return true;
    }

    /// <summary>
    /// A goto needs a block that leads to it and a destination, not a next block.
    /// </summary>
    public override bool CheckIsConnected()
    {
        return SourceFlowControls.Count > 0 && DestinationFlowControl != null;
    }

    /// <summary>
    /// The (hidden) next button is never turned on.
    /// </summary>
    public override void EnableDirectionButton(FlowDirections flowDirection, bool enable)
    {
        base.EnableDirectionButton(flowDirection, false);
    }

    #endregion

    #region Visuals

    public override void DoEditMode()
    {
        base.DoEditMode();

        BtnNextFlow.Visible = false;
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        LblDestinationMark.Setup(_scaleFactor);
        CboDestinationMark.Setup(_scaleFactor);
        BtnGoto.Setup(_scaleFactor, SmallIcons.Goto);

        ClientSize = CurrentMinimumSize.ToSize();
    }

    /// <summary>
    /// The inputs stand in rows right of the picture.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        // A button is not hidden with the other inputs when the block collapses.
        BtnGoto.Visible = Expanded;

        var origin = new Point(Spc + BtnMark.Width + Spc + PicControl.Width + Spc, Spc);
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblDestinationMark], [CboDestinationMark, BtnGoto]);

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
    }

    /// <summary>
    /// Lists the marks of the other blocks of this flowchart; the chosen mark stays listed and
    /// selected even when no block carries it any more.
    /// </summary>
    private void FillDestinationMarks()
    {
        var items = new List<MarkItem>();
        if (Parent != null)
        {
            foreach (Control control in Parent.Controls)
            {
                if (control is FlowControl flowControl && flowControl != this && flowControl.DestinationMark != null)
                    items.Add(new MarkItem { Mark = flowControl.DestinationMark, Text = $"{flowControl.DestinationMark} ({flowControl.Label})" });
            }
        }

        if (_gotoDestinationMark != null && !items.Exists(x => x.Mark == _gotoDestinationMark))
            items.Add(new MarkItem { Mark = _gotoDestinationMark, Text = _gotoDestinationMark });

        _isFillingMarks = true;
        CboDestinationMark.Items.Clear();
        CboDestinationMark.Items.AddRange(items.ToArray());
        CboDestinationMark.SelectedIndex = items.FindIndex(x => x.Mark == _gotoDestinationMark);
        _isFillingMarks = false;
    }

    #endregion

    #region Execution

    /// <summary>
    /// Nothing to do but to check that the destination is there; the run then goes on from
    /// GetFlowControlAfterRun().
    /// </summary>
    public override Task<bool> Run(Stage stage)
    {
        if (CheckHasErrors(true))
        {
            HasErrors = true;
            return Task.FromResult(false);
        }

        return Task.FromResult(true);
    }

    /// <summary>
    /// The block the run goes on from.
    /// </summary>
    public FlowControl GetFlowControlAfterRun()
    {
        return DestinationFlowControl;
    }

    /// <summary>
    /// For the run of a flowchart: the destination, or nowhere when Run failed.
    /// </summary>
    public FlowControl GetNextFlowControl(bool runResult)
    {
        return runResult ? DestinationFlowControl : null;
    }

    #endregion

    #region Designer

    private void InitializeComponent()
    {
        LblDestinationMark = FlowControlLayout.CreateLabel("LblDestinationMark");
        CboDestinationMark = new GComboBox { Name = "CboDestinationMark", DropDownStyle = ComboBoxStyle.DropDownList, UnscaledSize = new Size(120, 0) };
        BtnGoto = new GButtonSmall { Name = "BtnGoto" };
        SuspendLayout();

        CboDestinationMark.DropDown += CboDestinationMark_DropDown;
        CboDestinationMark.SelectedIndexChanged += CboDestinationMark_SelectedIndexChanged;
        BtnGoto.MouseClick += BtnGoto_MouseClick;

        Controls.Add(LblDestinationMark);
        Controls.Add(CboDestinationMark);
        Controls.Add(BtnGoto);
        ResumeLayout(false);
    }

    #endregion
}
