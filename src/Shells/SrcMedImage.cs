// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class SrcMedImage : SrcMedia
{
    public SrcMedImage() { }
    public static List<SrcMedImage> SrcMedImages { get; set; } = new();
    public static Control DefaultParent { get; set; }
    public static SrcMedImage CreateInstance(bool p0) => throw new NotImplementedException();
    public static SrcMedImage Find(string name, bool friendlyName = false) => throw new NotImplementedException();
    public static void CreateSinglePiInstance() => throw new NotImplementedException();
    public static void CreatePiSequenceInstances() => throw new NotImplementedException();
    public void UpdateMedImageMiniature() => throw new NotImplementedException();
}
