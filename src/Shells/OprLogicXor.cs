// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class OprLogicXor : OpnOperator
{
    public OprLogicXor() { }
    public static OprLogicXor Placeholder { get; set; } = new OprLogicXor();
}
