// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class SrcFont : SourceControl
{
    public SrcFont() { }
    public static List<SrcFont> SrcFonts { get; set; } = new();
    public static Control DefaultParent { get; set; }
    public static SrcFont CreateInstance() => throw new NotImplementedException();
}
