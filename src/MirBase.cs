using System.ComponentModel;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// What every mirror shows of its source: a picture (the kind's icon, or the source's own
/// picture) and, expanded, the source's friendly name; the expand button hides or shows the
/// name. A mirror whose source is gone reports it as an error. Its value is the source itself
/// unless the kind says otherwise (a variable's value, a pencil's pen, an image's picture).
/// </summary>
public abstract class MirBase : OpnMirror
{
    /// <summary>
    /// A source's own picture (an image's thumbnail) is made this big, so it stays sharp when zoomed.
    /// </summary>
    protected static readonly Size PictureSize = new(64, 64);

    private GLabel LblFriendlyName;
    private GButtonSmall BtnExpandCollapse;
    private bool _expanded = true;
    private Image _picture;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool Expanded
    {
        get => _expanded;
        set
        {
            _expanded = value;
            LblFriendlyName.Visible = value;
            BtnExpandCollapse.UnscaledBackgroundImage = value ? SmallIcons.Collapse : SmallIcons.Expand;
            DoResize();
        }
    }

    /// <summary>
    /// The kind's picture when the source gives none of its own.
    /// </summary>
    protected abstract Image Icon { get; }

    /// <summary>
    /// The message for a mirror whose source is gone.
    /// </summary>
    protected virtual string MissingMessage => MessageStrings.PanelOperand_Operand_IsMissing;

    #region Constructors

    protected MirBase()
    {
        InitializeComponent();
    }

    protected MirBase(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded, SourceControl source)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, source)
    {
        InitializeComponent();
        Name = name;
        _expanded = expanded;
        LblFriendlyName.Visible = expanded;
    }

    protected MirBase(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string sourceName, bool expanded)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, sourceName)
    {
        InitializeComponent();
        Name = name;
        _expanded = expanded;
        LblFriendlyName.Visible = expanded;
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        BtnExpandCollapse.MouseClick += BtnExpandCollapse_MouseClick;
    }

    #endregion

    #region Creation

    /// <summary>
    /// The mirror type of a source, or null for a source that has none.
    /// </summary>
    public static Type GetMirrorType(SourceControl source)
    {
        return source switch
        {
            SrcVariable => typeof(MirVariable),
            SrcPencil => typeof(MirPencil),
            SrcMedImage => typeof(MirMedImage),
            SrcMedAudio => typeof(MirMedAudio),
            SrcActAvatar => typeof(MirActAvatar),
            SrcActObject => typeof(MirActObject),
            SrcFlowchart => typeof(MirFlowchart),
            _ => null
        };
    }

    /// <summary>
    /// A ready-to-use mirror of the source in parent (null for a source that has no mirror kind).
    /// It is built outside parent and put in when ready: owners look at an input's operand as soon
    /// as it is added (ControlAdded).
    /// </summary>
    public static MirBase CreateInstance(SourceControl source, Control parent, EditModes editMode, bool isTemporary, bool expanded = true, string name = null, Point location = default)
    {
        name ??= GetNewAutoName();
        float scaleFactor = GetParentScaleFactor(parent);

        MirBase mirror = source switch
        {
            SrcVariable srcVariable => new MirVariable(name, scaleFactor, location, null, editMode, isTemporary, expanded, srcVariable),
            SrcPencil srcPencil => new MirPencil(name, scaleFactor, location, null, editMode, isTemporary, expanded, srcPencil),
            SrcMedImage srcMedImage => new MirMedImage(name, scaleFactor, location, null, editMode, isTemporary, expanded, srcMedImage),
            SrcMedAudio srcMedAudio => new MirMedAudio(name, scaleFactor, location, null, editMode, isTemporary, expanded, srcMedAudio),
            SrcActAvatar srcActAvatar => new MirActAvatar(name, scaleFactor, location, null, editMode, isTemporary, expanded, srcActAvatar),
            SrcActObject srcActObject => new MirActObject(name, scaleFactor, location, null, editMode, isTemporary, expanded, srcActObject),
            SrcFlowchart srcFlowchart => new MirFlowchart(name, scaleFactor, location, null, editMode, isTemporary, expanded, srcFlowchart),
            _ => null
        };

        if (mirror != null)
        {
            mirror.DoVisuals();
            mirror.DoVisualsPost();
            mirror.Parent = parent;
        }

        return mirror;
    }

    #endregion

    #region Json

    public override string ToJson() => new SrlOpnMirror(this).ToJson();

    #endregion

    #region Value and errors

    public override object GetValue() => Source ?? throw new OperandException(MissingMessage, this);

    public override bool CheckHasErrors(bool showMessage = false)
    {
        if (base.CheckHasErrors(showMessage))
            return true;

        if (Source == null)
        {
            if (showMessage)
                GeneralHelper.AlertMessage(MissingMessage);
            return true;
        }

        return false;
    }

    #endregion

    #region Visuals

    /// <summary>
    /// The source's own picture for the mirror, made anew (the mirror disposes it); null when the
    /// kind shows its icon.
    /// </summary>
    protected virtual Image CreatePicture() => null;

    /// <summary>
    /// Keeps a picture's proportions inside PictureSize.
    /// </summary>
    protected static Image CreateThumbnail(Image image)
    {
        if (image == null || image.Width == 0 || image.Height == 0)
            return null;

        float factor = Math.Min((float)PictureSize.Width / image.Width, (float)PictureSize.Height / image.Height);
        return GraphicsHelper.ResizeImage(image, new Size(Math.Max(1, (int)(image.Width * factor)), Math.Max(1, (int)(image.Height * factor))));
    }

    /// <summary>
    /// The source's name (or, while it is not bound, the name it is looked up by) and picture.
    /// </summary>
    public override void UpdateFromSource()
    {
        base.UpdateFromSource();

        LblFriendlyName.Text = Source?.FriendlyName ?? SourceName;
        UpdatePicture();
        DoResize();
    }

    private void UpdatePicture()
    {
        var old = _picture;
        _picture = CreatePicture();
        PicControl.BackgroundImage = _picture ?? Icon;
        old?.Dispose();
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        LblFriendlyName.Setup(_scaleFactor);
        LblFriendlyName.Text = Source?.FriendlyName ?? SourceName;
        LblFriendlyName.Visible = _expanded;
        BtnExpandCollapse.Setup(_scaleFactor, _expanded ? SmallIcons.Collapse : SmallIcons.Expand);
        UpdatePicture();
        if (Source != null)
            TooltipHelper.SetToolTip(PicControl, Source.FriendlyName);
    }

    /// <summary>
    /// The picture's tooltip names the source (DoVisuals, UpdateFromSource).
    /// </summary>
    protected override bool PicControlShowsTypeToolTip => false;

    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        TooltipHelper.CreateTooltip(typeof(OpnMirror).Name, BtnExpandCollapse);
    }

    public override void DoResize() => DoResizeOperand(() => PlaceRow(Spc, Spc, PicControl, LblFriendlyName, BtnExpandCollapse));

    #endregion

    public override int Delete()
    {
        int deleted = base.Delete();
        PicControl.BackgroundImage = null;
        _picture?.Dispose();
        _picture = null;

        return deleted;
    }

    private void BtnExpandCollapse_MouseClick(object sender, MouseEventArgs e)
    {
        Expanded = !Expanded;
        if (!IsTemporary)
            Project.SetEditing();
    }

    private void InitializeComponent()
    {
        UseMediumPicControl();
        LblFriendlyName = new GLabel();
        BtnExpandCollapse = new GButtonSmall();
        SuspendLayout();
        LblFriendlyName.Name = "LblFriendlyName";
        BtnExpandCollapse.Name = "BtnExpandCollapse";
        Controls.Add(LblFriendlyName);
        Controls.Add(BtnExpandCollapse);
        ResumeLayout(false);
    }
}
