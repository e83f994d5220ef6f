using System.Reflection;
using GenIA.GFormControls;

namespace GenIA.Tests;

/// <summary>
/// What a user does with the started program, for the project and source tests: clicks, typing,
/// drops, and answers to the dialogs that Mono draws itself (file, colour and font dialogs).
/// Every method runs on the UI thread (inside Ui.Run).
/// </summary>
internal static class User
{
    public static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

    public static ToolStripItem Item(ToolStrip toolStrip, string name) => toolStrip.Items.Find(name, true).Single();

    public static ToolStripItem MainItem(string name) => Item(Find<ToolStrip>(Program.TheFrmMain, "ToolStripMain"), name);

    public static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);

    /// <summary>
    /// A mouse click on a control: Click, then MouseClick, as the mouse gives them. Raised directly,
    /// so a control on a tab that is not shown can be clicked too.
    /// </summary>
    public static void MouseClick(Control control)
    {
        Raise(control, "OnClick", EventArgs.Empty);
        Raise(control, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
    }

    /// <summary>
    /// Types the text into a box and confirms it with Enter, then leaves the box.
    /// </summary>
    public static void Type(TextBox textBox, string text)
    {
        textBox.Text = text;
        Raise(textBox, "OnKeyDown", new KeyEventArgs(Keys.Enter));
        Raise(textBox, "OnValidated", EventArgs.Empty);
    }

    public static void Raise(Control control, string method, EventArgs e)
    {
        typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, [e.GetType()], null)
            .Invoke(control, [e]);
    }

    /// <summary>
    /// Runs the steps, one a tick, inside whatever modal loop is open, until all are done. The timer
    /// waits while a step runs, so a step may open a modal dialog of its own.
    /// </summary>
    public static void Script(params Func<bool>[] steps)
    {
        int next = 0;
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            timer.Stop();
            if (steps[next]())
                next++;
            if (next < steps.Length)
                timer.Start();
        };
        timer.Start();
    }

    /// <summary>
    /// Answers the next dialog that Mono draws itself (file, colour, font dialogs): act fills it in,
    /// then its OK, Open or Save button is pressed.
    /// </summary>
    public static void AnswerMonoDialog(Action<Form> act)
    {
        Script(() =>
        {
            var dialog = OpenMonoDialog();
            if (dialog == null)
                return false;
            act(dialog);
            dialog.Controls.OfType<Button>().First(b => b.Visible && b.Text is "OK" or "Open" or "Save").PerformClick();
            return true;
        });
    }

    private static Form OpenMonoDialog() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f.GetType().Name == "DialogForm");

    /// <summary>
    /// Chooses a file in the next open or save file dialog, typing its full path.
    /// </summary>
    public static void ChooseFile(string path)
    {
        AnswerMonoDialog(dialog => dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path);
    }

    /// <summary>
    /// Runs the action, pressing Cancel in every file dialog that it opens; whether one opened.
    /// </summary>
    public static bool CancelFileDialogs(Action action)
    {
        bool opened = false;
        using var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            var dialog = OpenMonoDialog();
            if (dialog == null)
                return;
            opened = true;
            dialog.Controls.OfType<Button>().First(b => b.Visible && b.Text == "Cancel").PerformClick();
        };
        timer.Start();
        action();
        return opened;
    }

    public static void SaveAs(string path, string button = "StpBtnSaveProject")
    {
        ChooseFile(path);
        MainItem(button).PerformClick();
    }

    public static void OpenFile(string path)
    {
        ChooseFile(path);
        MainItem("StpBtnOpenProject").PerformClick();
    }

    /// <summary>
    /// A copy of a project file, named name, with its control lines changed (null: no controls file).
    /// </summary>
    public static string ChangeControls(string file, string name, Func<string[], IEnumerable<string>> change)
    {
        var folder = System.IO.Path.Combine(NewFolder(), "unzipped");
        System.IO.Compression.ZipFile.ExtractToDirectory(file, folder);
        var controls = System.IO.Path.Combine(folder, "progcontrols.json");
        var lines = change(System.IO.File.ReadAllLines(controls));
        if (lines == null)
            System.IO.File.Delete(controls);
        else
            System.IO.File.WriteAllLines(controls, lines);
        var copy = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(file), name);
        System.IO.Compression.ZipFile.CreateFromDirectory(folder, copy);
        return copy;
    }

    /// <summary>
    /// Drops a source (dragged out of its container) into an input, and waits for its mirror.
    /// </summary>
    public static OpnMirror Drop(SourceControl source, GPanelOperand input)
    {
        var dragging = new Dragging(Dragging.SourceTypes.Toolbox, Point.Empty, Point.Empty, source);
        Raise(input, "OnDragDrop", new DragEventArgs(new DataObject(dragging), 0, 1, 1, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.Move));
        Ui.PumpUntil(() => !input.IsEmpty, 10);
        return (OpnMirror)input.Operand;
    }

    /// <summary>
    /// The Close project button, then the New project button, answering No when asked to save the
    /// edits first. New alone, with a project open, leaves no current project: its Close sets
    /// CurrentProject to null after the button has set the new one (FrmMain.StpBtnNewProject_Click,
    /// Project.Close).
    /// </summary>
    public static void NewProject()
    {
        if (Project.CurrentStatus == Project.Status.Editing)
            Ui.AnswerGenie("BtnNo");
        MainItem("StpBtnCloseProject").PerformClick();
        MainItem("StpBtnNewProject").PerformClick();
    }

    /// <summary>
    /// A new empty folder under the temp folder.
    /// </summary>
    public static string NewFolder()
    {
        var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "GenIA.Tests", Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(folder);
        return folder;
    }

    public static string WritePng(string folder, string name, int width, int height, Color color)
    {
        var path = System.IO.Path.Combine(folder, name);
        using var bitmap = new Bitmap(width, height);
        using (var g = Graphics.FromImage(bitmap))
            g.Clear(color);
        bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
        return path;
    }

    /// <summary>
    /// A mono 16-bit PCM .wav of silence at 8000 samples a second.
    /// </summary>
    public static string WriteWav(string folder, string name, double seconds)
    {
        var path = System.IO.Path.Combine(folder, name);
        int dataLength = (int)(8000 * seconds) * 2;
        using var writer = new System.IO.BinaryWriter(System.IO.File.Create(path));
        writer.Write("RIFF".ToCharArray());
        writer.Write(36 + dataLength);
        writer.Write("WAVEfmt ".ToCharArray());
        writer.Write(16);
        writer.Write((short)1);
        writer.Write((short)1);
        writer.Write(8000);
        writer.Write(16000);
        writer.Write((short)2);
        writer.Write((short)16);
        writer.Write("data".ToCharArray());
        writer.Write(dataLength);
        writer.Write(new byte[dataLength]);
        return path;
    }
}
