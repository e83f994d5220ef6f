using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using GenIA.Helpers;
using GenIA.ML;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GenIA.Tests;

/// <summary>
/// Runs test bodies on one UI thread, the one that owns every form, as the program's own thread
/// would. Started once; the program is started on it as Program.Main does, with Show instead of
/// Application.Run.
/// </summary>
public static class Ui
{
    private static readonly BlockingCollection<Action> _work = new();

    static Ui()
    {
        var thread = new Thread(() =>
        {
            foreach (var action in _work.GetConsumingEnumerable())
                action();
        }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
    }

    public static void Run(Action action)
    {
        ExceptionDispatchInfo error = null;
        using var done = new ManualResetEventSlim();
        _work.Add(() =>
        {
            try { action(); }
            catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
            finally { done.Set(); }
        });
        if (!done.Wait(TimeSpan.FromMinutes(2)))
            throw new TimeoutException("The UI thread did not finish in time.");
        error?.Throw();
    }

    /// <summary>
    /// Lets the message loop run until the condition holds.
    /// </summary>
    public static void PumpUntil(Func<bool> condition, int seconds = 60)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!condition())
        {
            if (DateTime.Now > end)
                throw new TimeoutException("The condition did not hold in time.");
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// Presses a button of the next FrmGenie question as soon as it is open: the modal loop runs
    /// the timer.
    /// </summary>
    public static void AnswerGenie(string buttonName, Action<string> seenMessage = null)
    {
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            if (AnswerOpenGenie(buttonName, seenMessage))
                timer.Stop();
        };
        timer.Start();
    }

    /// <summary>
    /// Presses a button of the FrmGenie question that is open now; false when none is.
    /// </summary>
    public static bool AnswerOpenGenie(string buttonName, Action<string> seenMessage = null)
    {
        var genie = Application.OpenForms.OfType<FrmGenie>().FirstOrDefault(f => f.Modal && f.Visible);
        if (genie?.Controls.Find(buttonName, true).FirstOrDefault() is not Button button)
            return false;
        seenMessage?.Invoke(genie.Tag as string);
        button.PerformClick();
        return true;
    }

    private static bool _started;

    /// <summary>
    /// The started main window, started the first time it is asked for.
    /// </summary>
    public static FrmMain Main
    {
        get
        {
            if (!_started)
            {
                _started = true;
                Project.SetupBaseFolders(true, false, false);
                SettingsHelper.Application_IsFirstTime = true;
                if (SettingsHelper.Application_IsFirstTime)
                    SettingsHelper.ResetToDefaults();
                LearningObjectContext.LearningObjectContexts = LearningObjectContext.LoadContexts();
                Program.TheFrmSplash = new FrmSplash();
                Program.TheFrmSplash.Show();
                PumpUntil(() => Program.TheFrmMain != null && Program.TheFrmMain.Visible && !GeneralHelper.AppIsStarting);
            }

            return Program.TheFrmMain;
        }
    }
}
