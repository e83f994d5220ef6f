// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA.Helpers;

public static class LayoutHelper
{
    public static Form SuspendDrawing(Control control = null) => throw new NotImplementedException();
    public static void ResumeDrawing(Control control = null) => throw new NotImplementedException();
}
