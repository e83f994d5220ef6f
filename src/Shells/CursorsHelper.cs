// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA.Helpers;

public static class CursorsHelper
{
    public static Cursor GrabCursor { get; set; }
    public static Cursor DragCursor { get; set; }
    public static Cursor DragCursorOK { get; set; }
    public static void SetWait(bool wait, Control control = null) => throw new NotImplementedException();
    public static Cursor CreateCursorFromToolboxButton(GButton button, Point hotSpot) => throw new NotImplementedException();
}
