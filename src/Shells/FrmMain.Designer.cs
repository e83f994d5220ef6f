// SHELL: to be replaced
namespace GenIA;
partial class FrmMain
{
    private void InitializeComponent() => throw new NotImplementedException();
}
