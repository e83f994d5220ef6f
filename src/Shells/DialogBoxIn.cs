// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class DialogBoxIn : DialogBox
{
    public enum AnswerTypes { Free, Confirmation }
}
