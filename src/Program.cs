/*
 * Starts the Windows Forms application: it installs handlers that show any unhandled exception's
 * message and stack trace in a dialog and then exit with code 1, records the start time, resets
 * settings on first run, loads the learning object contexts into a static, and runs the splash
 * form's message loop. Of the static form properties, only the splash form is assigned here.
 */
using GenIA.Helpers;
using GenIA.ML;
using System;
using System.Windows.Forms;


namespace GenIA
{
    public static class Program
    {

        public static FrmMain TheFrmMain { get; set; }
        public static FrmStage TheFrmStage { get; set; }
        public static FrmGenie TheFrmGenie { get; set; }
        public static FrmSplash TheFrmSplash { get; set; }
        public static FrmStageBackdropChange TheFrmStageBackdropChange { get; set; }
        public static DateTime StartTime { get; set; }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {

            // Sends UI-thread exceptions to ThreadException. It must run before any form is
            // created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            Application.ThreadException += (s, e) =>
            {
                MessageBox.Show(e.Exception.Message + "\n\nDetalhes:\n" + e.Exception.StackTrace, "Erro Crítico",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1);
            };

            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
            {
                // ExceptionObject may not be an Exception, so the null-conditional accesses guard
                // the message.
                Exception ex = e.ExceptionObject as Exception;
                MessageBox.Show(ex?.Message + "\n\nDetalhes:\n" + ex?.StackTrace, "Erro Crítico",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1);
            };


            StartTime = DateTime.Now;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (SettingsHelper.Application_IsFirstTime)
            {
                SettingsHelper.ResetToDefaults();
            }

            LearningObjectContext.LearningObjectContexts = LearningObjectContext.LoadContexts();

            TheFrmSplash = new FrmSplash();
            // Run blocks until the splash form closes, which ends the message loop.
            Application.Run(TheFrmSplash);
        }

    }

}
