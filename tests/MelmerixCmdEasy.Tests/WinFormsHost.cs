using System.Diagnostics;
using System.Reflection;
using CommunityToolkit.Mvvm.Messaging;
using Melmerix.CmdEasy.WinForms.Command;

namespace MelmerixCmdEasy.Tests
{
    /// <summary>
    /// A shown Form holding the controls under test, in a new app folder. Disposing it leaves no
    /// recipient in the process-wide messenger and no handler on the editors' static events.
    /// </summary>
    public sealed class WinFormsHost : IDisposable
    {
        public Form Form { get; } = new Form { Width = 900, Height = 600 };

        public WinFormsHost(params Control[] controls)
        {
            AppFolder.Fresh();
            Form.Controls.AddRange(controls);
            Form.Show();
            Pump(() => Form.IsHandleCreated);
        }

        /// <summary>
        /// Runs the message loop until the condition holds or the time is up.
        /// </summary>
        public static bool Pump(Func<bool> until, int milliseconds = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return until();
        }

        public void Dispose()
        {
            WeakReferenceMessenger.Default.Reset();
            foreach (var type in new[] { typeof(CommandCollectionEditor), typeof(WindowsFormsEditorService) })
            {
                type.GetField("FormClosed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
            Form.Dispose();
        }
    }
}
