// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class SrcMedAudio : SrcMedia
{
    public SrcMedAudio() { }
    public static List<SrcMedAudio> SrcMedAudios { get; set; } = new();
    public static Control DefaultParent { get; set; }
    public static SrcMedAudio CreateInstance(bool p0) => throw new NotImplementedException();
    public static void CreateMeowsInstances() => throw new NotImplementedException();
    public enum AudioControls { Play }
}
