using System.Text.Json;

namespace GenIA.Serials;

/// <summary>
/// An avatar or an object as written in project files. The keys are the names of the actor's
/// properties, which System.Text.Json matches to the parameters of the actors' JSON constructors
/// (name, scaleFactor, unscaledLocation, srlParent, editMode, friendlyName, stgVisible,
/// stgPosition, stgLayer, stgRotationAngle, stgScaleFactor).
/// </summary>
public class SrlSrcActor
{
    public string Name { get; set; }
    public float ScaleFactor { get; set; } = 1f;
    public GPoint UnscaledLocation { get; set; }
    /// <summary>
    /// Actors live in their containers, which are no project controls: usually null, and the
    /// actor goes back to its container in BindToParent.
    /// </summary>
    public GContainer SrlParent { get; set; }
    public ProgControl.EditModes EditMode { get; set; } = ProgControl.EditModes.Full;
    public string FriendlyName { get; set; }
    public bool StgVisible { get; set; } = true;
    public GPoint StgPosition { get; set; }
    public float StgLayer { get; set; }
    public float StgRotationAngle { get; set; }
    public float StgScaleFactor { get; set; } = 1f;

    public SrlSrcActor()
    {
    }

    public SrlSrcActor(SrcActor srcActor)
    {
        Name = srcActor.Name;
        ScaleFactor = srcActor.ScaleFactor;
        UnscaledLocation = srcActor.UnscaledLocation;
        SrlParent = GContainer.FromParent(srcActor.Parent) ?? srcActor.SrlParent;
        EditMode = srcActor.EditMode;
        FriendlyName = srcActor.FriendlyName;
        StgVisible = srcActor.StgVisible;
        StgPosition = srcActor.StgPosition;
        StgLayer = srcActor.StgLayer;
        StgRotationAngle = srcActor.StgRotationAngle;
        StgScaleFactor = srcActor.StgScaleFactor;
    }

    public string ToJson() => JsonSerializer.Serialize(this);
}
