// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class MirActObject : OpnMirror
{
    public MirActObject() { }
    public static List<MirActObject> MirActObjects { get; set; } = new();
}
