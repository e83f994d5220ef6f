// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class MirPencil : OpnMirror
{
    public MirPencil() { }
    public static List<MirPencil> MirPencils { get; set; } = new();
}
