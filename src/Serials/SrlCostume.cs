using System.Text.Json;

namespace GenIA.Serials;

/// <summary>
/// A costume as written in project files. The keys are the names of the costume's properties,
/// which System.Text.Json matches to the parameters of Costume's JSON constructor (name,
/// scaleFactor, unscaledLocation, srlParent, editMode, costumeIndex, costumeImageName,
/// ownerSrcActAvatarName). The owner and the image are found again by name once everything is
/// loaded (Costume.BindAllToOwners).
/// </summary>
public class SrlCostume
{
    public string Name { get; set; }
    public float ScaleFactor { get; set; } = 1f;
    public GPoint UnscaledLocation { get; set; }
    public GContainer SrlParent { get; set; }
    public ProgControl.EditModes EditMode { get; set; } = ProgControl.EditModes.Full;
    public int CostumeIndex { get; set; }
    public string CostumeImageName { get; set; }
    public string OwnerSrcActAvatarName { get; set; }

    public SrlCostume()
    {
    }

    public SrlCostume(Costume costume)
    {
        Name = costume.Name;
        ScaleFactor = costume.ScaleFactor;
        UnscaledLocation = costume.UnscaledLocation;
        SrlParent = GContainer.FromParent(costume.Parent) ?? costume.SrlParent;
        EditMode = costume.EditMode;
        CostumeIndex = costume.CostumeIndex;
        CostumeImageName = costume.CostumeImage?.Name ?? costume.CostumeImageName;
        OwnerSrcActAvatarName = costume.OwnerSrcActAvatar?.Name ?? costume.OwnerSrcActAvatarName;
    }

    public string ToJson() => JsonSerializer.Serialize(this);
}
