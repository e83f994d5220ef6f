using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Stands for a source inside a block: it shows the source's friendly name and follows it. The
/// source is found by name after loading (BindAllToSources).
/// </summary>
public class OpnMirror : Operand
{
    public static List<OpnMirror> Mirrors { get; } = [];

    public string SourceName { get; set; }

    public SourceControl Source { get; protected set; }

    private bool _isDeletingFromSource;

    public OpnMirror()
    {
    }

    public OpnMirror(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, SourceControl source)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        Source = source;
        SourceName = source?.Name;
    }

    public OpnMirror(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string sourceName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        SourceName = sourceName;
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !Mirrors.Contains(this))
            Mirrors.Add(this);
        if (!IsTemporary)
            Source?.AddMirror(this);
    }

    /// <summary>
    /// Finds the source by its name and joins its mirrors.
    /// </summary>
    public void BindToSource()
    {
        Source = SourceControl.SourceControls.Find(x => x.Name == SourceName);
        Source?.AddMirror(this);
        UpdateFromSource();
    }

    public static void BindAllToSources(int step, int totSteps, ref int item, int showProgressRate)
    {
        foreach (var mirror in Mirrors.ToList())
        {
            if (item % showProgressRate == 0)
                ShowLoadingActivity(step, totSteps, item, MessageStrings.Project_Status_Loading_LinkingObjects);
            mirror.BindToSource();
            item++;
        }
    }

    /// <summary>
    /// Shows the source's current friendly name. Each mirror adds what else it shows of its source.
    /// </summary>
    public virtual void UpdateFromSource()
    {
        if (Source != null)
            TooltipHelper.SetToolTip(PicControl, Source.FriendlyName);
        Invalidate();
    }

    /// <summary>
    /// fromSource: the source itself is deleting its mirrors, so it is not told back.
    /// </summary>
    public int Delete(bool fromSource)
    {
        _isDeletingFromSource = fromSource;

        return Delete();
    }

    /// <summary>
    /// A mirror deleted on its own (its delete button, the block that holds it going) leaves its
    /// source's list here; one that its source deletes is taken off that list by the source, which
    /// is walking it.
    /// </summary>
    public override int Delete()
    {
        Mirrors.Remove(this);
        if (!_isDeletingFromSource)
            Source?.RemoveMirror(this);

        return base.Delete();
    }
}
