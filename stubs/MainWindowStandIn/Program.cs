// Stand-in for the WPF MainWindow (MelmerixCmdEasyWPF), which Mono cannot run. It does the
// MainWindow's part and no more: the commands grid and the terminal side by side, the real
// MessageRegister, and the alerts and confirmations that the WPF DialogService would show, here
// as message boxes (the callback of a confirmation runs on OK only).
using CommunityToolkit.Mvvm.Messaging;
using Melmerix.CmdEasy.Shared.Messages;
using Melmerix.CmdEasy.Shared.Messages.CommandConfiguration;
using Melmerix.CmdEasy.Shared.Messages.CommandTerminal;
using Melmerix.CmdEasy.WinForms.UserControls;
using Melmerix.CmdEasy.WPF.ViewModels;

namespace MainWindowStandIn
{
    public class MainWindowStandIn : Form
    {
        // No dialog service here, so the terminal's command history screen (WPF) does not open.
        private readonly MessageRegister messageRegister = new MessageRegister(null);

        public MainWindowStandIn()
        {
            Text = "CmdEasy";
            Size = new Size(1100, 650);
            Controls.Add(new CommandTerminal { Dock = DockStyle.Fill });
            Controls.Add(new CommandsPropertyGrid { Dock = DockStyle.Left, Width = 340 });

            messageRegister.RegisterMessages();
            WeakReferenceMessenger.Default.Register<ShowAlertMessage>(this, (r, m) =>
            {
                MessageBox.Show(this, m.MessageText, Text, MessageBoxButtons.OK, m.AlertType == 3 ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
            });
            WeakReferenceMessenger.Default.Register<ShowAlertConfirmationMessage>(this, (r, m) =>
            {
                var buttons = m.AlertConfirmationType == 2 ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK;
                if (MessageBox.Show(this, m.MessageText, Text, buttons, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    m.CallBack?.Invoke();
                }
            });

            Shown += (sender, e) =>
            {
                WeakReferenceMessenger.Default.Send(new LoadCustomCommandsMessage());
                WeakReferenceMessenger.Default.Send(new StartTerminalMessage());
            };
            FormClosing += (sender, e) => WeakReferenceMessenger.Default.Send(new CloseTerminalMessage());
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainWindowStandIn());
        }
    }
}
