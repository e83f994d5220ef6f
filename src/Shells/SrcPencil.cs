// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class SrcPencil : SourceControl
{
    public SrcPencil() { }
    public static List<SrcPencil> SrcPencils { get; set; } = new();
    public static Control DefaultParent { get; set; }
    public static SrcPencil CreateInstance() => throw new NotImplementedException();
}
