// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA.Helpers;

public static class GeneralHelper
{
    public static bool AppIsStarting { get; set; }
    public static Version AppVersion { get; set; }
    public static string AppDescription { get; set; }
    public static void AlertMessage(string message) => throw new NotImplementedException();
    public static void ShowActivityMessage(string message = null, int progress = -1) => throw new NotImplementedException();
    public static bool IsValidString(this string s) => throw new NotImplementedException();
    public static Size GetControlsBounds(this Control control, bool p1, int margin = 0) => throw new NotImplementedException();
    public static string SemanticVersionString(Version version, int fieldCount) => throw new NotImplementedException();
    public static bool IsSetVisible(Control control) => throw new NotImplementedException();
    public static void ForceCenterDialog() => throw new NotImplementedException();
}
