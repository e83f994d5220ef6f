// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class SeqLogicOutput : FlwSequential
{
    public SeqLogicOutput() { }
    public SeqLogicOutput(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded, string destinationMark, FlowControl nextFlowControl, DialogBox.DialogTypes dialogType, DialogBox.BalloonPositions balloonPosition, bool p11, bool p12, DialogBoxIn.AnswerTypes answerType, DialogBoxIn.AnswerTypes p14, bool p15) : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl) => throw new NotImplementedException();
}
