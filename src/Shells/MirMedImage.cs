// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class MirMedImage : OpnMirror
{
    public MirMedImage() { }
    public static List<MirMedImage> MirMedImages { get; set; } = new();
    public bool IsInternalMedia { get; set; }
    public static MirMedImage Find(string name) => throw new NotImplementedException();
    public static MirMedImage CreateInstance(Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded, SrcMedImage srcMedImage, string name = null) => throw new NotImplementedException();
}
