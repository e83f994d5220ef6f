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
public class SeqLogicGoto : SeqWithInputs, SrcFlowchart.IFlowRouter
{
    #region Properties

    protected GLabel LblDestinationMark;
    protected GComboBox CboDestinationMark;
    protected GButtonSmall BtnGoto;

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
    }

    public SeqLogicGoto(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    [JsonConstructor]
    public SeqLogicGoto(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, string gotoDestinationMark)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        GotoDestinationMark = gotoDestinationMark;
    }

    protected override void InitializeInputs()
    {
        LblDestinationMark = FlowControlLayout.CreateLabel("LblDestinationMark");
        CboDestinationMark = new GComboBox { Name = "CboDestinationMark", DropDownStyle = ComboBoxStyle.DropDownList, UnscaledSize = new Size(120, 0) };
        BtnGoto = new GButtonSmall { Name = "BtnGoto" };

        CboDestinationMark.DropDown += CboDestinationMark_DropDown;
        CboDestinationMark.SelectedIndexChanged += CboDestinationMark_SelectedIndexChanged;
        BtnGoto.MouseClick += BtnGoto_MouseClick;

        AddInputs(LblDestinationMark, CboDestinationMark, BtnGoto);
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this, ("GotoDestinationMark", GotoDestinationMark));
    }

    public static SeqLogicGoto FromJson(string jsonString) => FlowControlJson.Deserialize<SeqLogicGoto>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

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

    /// <summary>
    /// Setting up the button's icon does not change its size, so the block's size set by the
    /// base stays right.
    /// </summary>
    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        BtnGoto.Setup(_scaleFactor, SmallIcons.Goto);
    }

    public override void DoResize()
    {
        // A button is not hidden with the other inputs when the block collapses.
        if (_isReadyToUse)
            BtnGoto.Visible = Expanded;

        base.DoResize();
    }

    protected override Control[][] GetInputRows()
    {
        return [[LblDestinationMark], [CboDestinationMark, BtnGoto]];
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
    /// Nothing to do once Run has checked that the destination is there; the run then goes on
    /// from GetFlowControlAfterRun().
    /// </summary>
    protected override Task<bool> RunChecked(Stage stage)
    {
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
}
