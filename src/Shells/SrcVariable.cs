// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class SrcVariable : SourceControl
{
    public SrcVariable() { }
    public static List<SrcVariable> SrcVariables { get; set; } = new();
    public static Control DefaultParent { get; set; }
    public static SrcVariable CreateInstance() => throw new NotImplementedException();
}
