/*
 * Keeps a process-wide exit code that starts at 1 and is copied into the exit event after base
 * handling, so shutdown reports it.
 */
using System.Security.Principal;
using System.Windows;


namespace NLCliElevator
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static int ExitCode { get; set; } = 1;

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            e.ApplicationExitCode = ExitCode;
        }
    }
}
