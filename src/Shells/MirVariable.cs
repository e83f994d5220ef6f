// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class MirVariable : OpnMirror
{
    public MirVariable() { }
    public static List<MirVariable> MirVariables { get; set; } = new();
}
