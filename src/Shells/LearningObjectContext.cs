// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA.ML;

public class LearningObjectContext
{
    public static List<LearningObjectContext> LearningObjectContexts { get; set; } = new();
    public static List<LearningObjectContext> LoadContexts() => throw new NotImplementedException();
    public static bool Exists(string friendlyName) => throw new NotImplementedException();
}
