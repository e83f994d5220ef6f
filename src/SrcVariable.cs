using System.ComponentModel;
using System.Globalization;
using System.Text.Json;
using GenIA.GFormControls;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A variable of the project: a friendly name, an initial value typed by the user, and the value
/// it holds while flowcharts run (set by the Set and Input blocks, read through its mirrors).
/// Every run starts from the initial value.
/// </summary>
public class SrcVariable : SourceControl
{
    #region Fields and properties

    private GLabel LblValue;
    private TextBox TxtValue;

    private string _initialValue = string.Empty;

    /// <summary>
    /// Holds only non-temporary instances; DoComplement adds them and Delete removes them.
    /// </summary>
    public static List<SrcVariable> SrcVariables { get; } = [];

    /// <summary>
    /// Where new variables go: the variables container's list.
    /// </summary>
    public static Control DefaultParent { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<OpnMirror> Mirrors { get; } = [];

    /// <summary>
    /// The value typed by the user, as text; a run starts with it (see ResetValue).
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string InitialValue
    {
        get => _initialValue;
        set
        {
            _initialValue = value ?? string.Empty;
            if (TxtValue != null && TxtValue.Text != _initialValue)
                TxtValue.Text = _initialValue;
            // A running flowchart keeps the value it works with.
            if (!SrcFlowchart.IsRunning)
                ResetValue();
        }
    }

    /// <summary>
    /// The value while flowcharts run: a double, a bool, a string, a colour... as the blocks set
    /// it; null while it has none.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public object Value { get; set; }

    public bool HasValue => Value != null;

    #endregion

    #region Constructors

    public SrcVariable()
    {
        InitializeComponent();
    }

    public SrcVariable(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName, string initialValue)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName)
    {
        InitializeComponent();
        Name = name;
        InitialValue = initialValue;
        ResetValue();

        DoComplement();
    }

    public SrcVariable(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string friendlyName, string initialValue)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, friendlyName)
    {
        InitializeComponent();
        Name = name;
        InitialValue = initialValue;
        ResetValue();

        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !SrcVariables.Contains(this))
            SrcVariables.Add(this);

        FlowLayoutSource.EnableDragOut(this);
        TxtValue.Validated += TxtValue_Validated;
    }

    /// <summary>
    /// A new variable at the end of the variables list, with an automatic name and no initial
    /// value.
    /// </summary>
    public static SrcVariable CreateInstance()
    {
        Project.SaveStateForUndo();
        var srcVariable = CreateInstance(GetNewAutoName(), GetParentScaleFactor(DefaultParent), Point.Empty, DefaultParent, EditModes.Full, false, GetNewAutoFriendlyName(), string.Empty);
        Project.SetEditing();

        return srcVariable;
    }

    public static SrcVariable CreateInstance(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName, string initialValue)
    {
        var srcVariable = new SrcVariable(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName, initialValue);
        srcVariable.DoVisuals();
        srcVariable.DoVisualsPost();

        return srcVariable;
    }

    #endregion

    #region Find and names

    public static SrcVariable Find(string name, bool friendlyName = false)
    {
        return friendlyName ? SrcVariables.Find(x => x.FriendlyName == name) : SrcVariables.Find(x => x.Name == name);
    }

    /// <summary>
    /// Prefix_n with n one more than the highest number in use, e.g. "Variable_3" after
    /// "Variable_2".
    /// </summary>
    public static string GetNewAutoFriendlyName()
    {
        string prefix = LabelStrings.SrcVariable_FriendlyNamePrefix;
        int highest = 0;
        foreach (var srcVariable in SrcVariables)
        {
            if (srcVariable.FriendlyName != null && srcVariable.FriendlyName.StartsWith(prefix + "_"))
                highest = Math.Max(highest, GetNumericIdFromFriendlyName(srcVariable.FriendlyName));
        }

        return prefix + "_" + (highest + 1);
    }

    #endregion

    #region Value

    /// <summary>
    /// The value goes back to the initial one: a number when the text reads as one (in the
    /// current language or with a dot), true/false for the words, the text otherwise; no value
    /// when the text is empty.
    /// </summary>
    public void ResetValue()
    {
        Value = ParseValue(InitialValue);
    }

    public static object ParseValue(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
            return null;

        var trimmed = text.Trim();
        if (double.TryParse(trimmed, NumberStyles.Float, CultureInfo.CurrentCulture, out double number)
            || double.TryParse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            return number;
        if (bool.TryParse(trimmed, out bool boolean))
            return boolean;

        return text;
    }

    public static void ResetAllValues()
    {
        foreach (var srcVariable in SrcVariables)
            srcVariable.ResetValue();
    }

    private void TxtValue_Validated(object sender, EventArgs e)
    {
        if (TxtValue.Text == _initialValue)
            return;

        // The snapshot is taken while the old value is still the one written.
        Project.SaveStateForUndo();
        InitialValue = TxtValue.Text;
        UpdateMirrorsVisuals();
        Project.SetEditing();
    }

    #endregion

    #region Json

    public sealed class Srl
    {
        public string Name { get; set; }
        public float ScaleFactor { get; set; } = 1f;
        public GPoint UnscaledLocation { get; set; }
        public GContainer SrlParent { get; set; }
        public EditModes EditMode { get; set; } = EditModes.Full;
        public string FriendlyName { get; set; }
        public string InitialValue { get; set; }
    }

    public override string ToJson()
    {
        return JsonSerializer.Serialize(new Srl
        {
            Name = Name,
            ScaleFactor = ScaleFactor,
            UnscaledLocation = UnscaledLocation,
            SrlParent = GContainer.FromParent(Parent),
            EditMode = EditMode,
            FriendlyName = FriendlyName,
            InitialValue = InitialValue
        });
    }

    public static SrcVariable FromJson(string jsonString)
    {
        var srl = JsonSerializer.Deserialize<Srl>(Project.GetControlJsonString(jsonString));
        if (srl == null)
            return null;

        return new SrcVariable(srl.Name, srl.ScaleFactor <= 0 ? 1f : srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.FriendlyName, srl.InitialValue);
    }

    /// <summary>
    /// Version 1 files keep variables in the same form, so there is nothing to change.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    /// <summary>
    /// A loaded variable goes back to the variables list.
    /// </summary>
    public override void BindToParent()
    {
        if (Parent == null)
            Parent = DefaultParent;
    }

    #endregion

    #region Mirrors

    public override void AddMirror(OpnMirror opnMirror)
    {
        if (!Mirrors.Contains(opnMirror))
            Mirrors.Add(opnMirror);

        base.AddMirror(opnMirror);
    }

    public override void RemoveMirror(OpnMirror opnMirror)
    {
        Mirrors.Remove(opnMirror);

        base.RemoveMirror(opnMirror);
    }

    public override int DeleteMirrors()
    {
        int deleted = 0;
        while (Mirrors.Count > 0)
        {
            var mirror = Mirrors[Mirrors.Count - 1];
            Mirrors.RemoveAt(Mirrors.Count - 1);
            var parent = mirror.Parent;
            deleted += mirror.Delete(true);
            mirror.DeletePost();
            parent?.Invalidate();
        }

        return base.DeleteMirrors() + deleted;
    }

    public override bool HasMirrors() => Mirrors.Count > 0;

    public override void UpdateMirrorsVisuals()
    {
        if (Mirrors == null)
            return;

        foreach (var mirror in Mirrors)
            mirror.UpdateFromSource();
    }

    #endregion

    #region State

    public override int Delete()
    {
        SrcVariables.Remove(this);

        return base.Delete();
    }

    public override void Select(bool keepSelection = false)
    {
        (Parent as FlowLayoutSource)?.UnselectAll(this);
        IsSelected = true;
    }

    #endregion

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        PicControl.BackgroundImage = MediumIcons.Variable;
        LblValue.Setup(_scaleFactor);
    }

    /// <summary>
    /// Picture, name and its edit button on the first row; the initial value below.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        var form = SuspendDrawing();

        PicControl.Location = new Point(Spc, Spc);
        TxtFriendlyName.Width = (int)(110 * _scaleFactor);
        TxtFriendlyName.Location = new Point(PicControl.Right + Spc, PicControl.Top + (PicControl.Height - TxtFriendlyName.Height) / 2);
        BtnFriendlyNameEdit.Location = new Point(TxtFriendlyName.Right + Spc / 2, TxtFriendlyName.Top + (TxtFriendlyName.Height - BtnFriendlyNameEdit.Height) / 2);

        int rowTop = Math.Max(PicControl.Bottom, TxtFriendlyName.Bottom) + Spc;
        LblValue.Location = new Point(Spc, rowTop + (TxtValue.Height - LblValue.Height) / 2);
        TxtValue.Location = new Point(Math.Max(LblValue.Right, PicControl.Right) + Spc, rowTop);
        TxtValue.Width = Math.Max((int)(60 * _scaleFactor), BtnFriendlyNameEdit.Right - TxtValue.Left);

        base.DoResize();
        ClientSize = FlowLayoutSource.MeasureSource(this, _scaleFactor, BtnDelete, BtnAlert);
        PositionDeleteAlertButtons();

        if (form != null)
            ResumeDrawing();
    }

    #endregion

    private void InitializeComponent()
    {
        LblValue = new GLabel();
        TxtValue = new TextBox();
        SuspendLayout();
        // Sources show a medium picture: ProgControl.DoScale sizes a GPictureBoxMedium as medium.
        Controls.Remove(PicControl);
        PicControl.Dispose();
        PicControl = new GPictureBoxMedium { Name = "PicControl" };
        Controls.Add(PicControl);
        // 
        // LblValue
        // 
        LblValue.Name = "LblValue";
        LblValue.Text = "Value:";
        // 
        // TxtValue
        // 
        TxtValue.BorderStyle = BorderStyle.FixedSingle;
        TxtValue.Name = "TxtValue";
        TxtValue.Width = 110;
        // 
        // SrcVariable
        // 
        Controls.Add(LblValue);
        Controls.Add(TxtValue);
        Name = "SrcVariable";
        ResumeLayout(false);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }
}
