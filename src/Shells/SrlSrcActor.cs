// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA.Serials;

public class SrlSrcActor
{
    public SrlSrcActor(SrcActor srcActor) => throw new NotImplementedException();
    public string ToJson() => throw new NotImplementedException();
}
