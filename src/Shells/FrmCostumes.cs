// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class FrmCostumes : Form
{
    public bool Changed { get; set; }
    public void SwapCostumes(Costume costume, int direction) => throw new NotImplementedException();
    public void RemoveCostume(Costume costume) => throw new NotImplementedException();
    public void SelectCostumeIndex(int costumeIndex) => throw new NotImplementedException();
}
