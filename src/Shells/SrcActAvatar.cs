// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class SrcActAvatar : SrcActor
{
    public SrcActAvatar() { }
    public static List<SrcActAvatar> SrcActAvatars { get; set; } = new();
    public List<Costume> Costumes { get; set; } = new();
    public static SrcActAvatar Find(string name, bool friendlyName = false) => throw new NotImplementedException();
    public void UpdateFirstCostume() => throw new NotImplementedException();
}
