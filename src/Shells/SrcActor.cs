// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class SrcActor : SourceControl
{
    protected bool _isResizing;
    protected CheckBox ChkStgVisible;
    protected Label LblStgPositionX;
    protected TextBox TxtStgPositionX;
    protected Label LblStgPositionY;
    protected TextBox TxtStgPositionY;
    protected Label LblStgLayer;
    protected TextBox TxtStgLayer;
    protected Label LblStgRotationAngle;
    protected TextBox TxtStgRotationAngle;
    protected Label LblStgScaleFactor;
    protected TextBox TxtStgScaleFactor;
    public SrcActor() => throw new NotImplementedException();
    public SrcActor(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName, bool stgVisible, GPoint stgPosition, float stgLayer, float stgRotationAngle, float stgScaleFactor) => throw new NotImplementedException();
    public SrcActor(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string friendlyName, bool stgVisible, GPoint stgPosition, float stgLayer, float stgRotationAngle, float stgScaleFactor) => throw new NotImplementedException();
    public Image StgImage { get; set; }
    public bool HasValidImage { get; set; }
    public float StgScaleFactor { get; set; }
    public float StgRotationAngle { get; set; }
    protected virtual void UpdateStgImage() => throw new NotImplementedException();
    public void UpdateStage() => throw new NotImplementedException();
    public void PositionCommonControls() => throw new NotImplementedException();
    public static void AdjustExistingActorsLayers(SrcActor newActor) => throw new NotImplementedException();
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => throw new NotImplementedException();
}
