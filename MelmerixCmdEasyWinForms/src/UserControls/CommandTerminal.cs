using System.Diagnostics;
using System.IO;
using CommunityToolkit.Mvvm.Messaging;
using Melmerix.CmdEasy.Shared.Messages;
using Melmerix.CmdEasy.Shared.Services.Utils;
using Melmerix.CmdEasy.Shared.ViewModel;
using Melmerix.CmdEasy.WinForms.ViewModel;
using Melmerix.CmdEasy.WPF.Commands;
using Melmerix.CmdEasy.WPF.Commands.DBManagers;

namespace Melmerix.CmdEasy.WinForms.UserControls
{
    public delegate void ConsoleEventHandler(object sender, ConsoleEventArgs args);

    /// <summary>
    /// Terminal that runs the command interpreter named by ComSpec (cmd.exe when it is unset) with
    /// its input and output redirected. The output pane shows what the interpreter writes; the
    /// input line below it sends a line on Enter. A line that is the alias of a custom command
    /// opens that command's path instead of going to the interpreter.
    /// </summary>
    public class CommandTerminal : UserControl
    {
        readonly CommandTerminalViewModel viewModel = new();
        private RichTextBox outputTextBox;
        private TextBox inputTextBox;
        private ContextMenuStrip terminalContextMenuStrip;
        private ToolStripMenuItem commandHistoryToolStripMenuItem;
        private Process consoleProcess;

        /// <summary>
        /// Raised with each piece of text the interpreter writes, on the reading thread.
        /// </summary>
        public event ConsoleEventHandler OnConsoleOutput;

        /// <summary>
        /// Raised with each line the user enters.
        /// </summary>
        public event ConsoleEventHandler OnConsoleInput;

        public CommandTerminal()
        {
            InitializeComponents();
            SubscribeTerminalEvents();
        }

        /// <summary>
        /// Builds the output pane, the input line and the context menu in code.
        /// </summary>
        private void InitializeComponents()
        {
            outputTextBox = new RichTextBox();
            inputTextBox = new TextBox();
            terminalContextMenuStrip = new ContextMenuStrip();
            commandHistoryToolStripMenuItem = new ToolStripMenuItem();
            // 
            // outputTextBox
            // 
            outputTextBox.Dock = DockStyle.Fill;
            outputTextBox.ReadOnly = true;
            outputTextBox.BorderStyle = BorderStyle.None;
            outputTextBox.BackColor = Color.Black;
            outputTextBox.ForeColor = Color.Gainsboro;
            outputTextBox.Font = new Font(FontFamily.GenericMonospace, 10F);
            // 
            // inputTextBox
            // 
            inputTextBox.Dock = DockStyle.Bottom;
            inputTextBox.BorderStyle = BorderStyle.FixedSingle;
            inputTextBox.BackColor = Color.Black;
            inputTextBox.ForeColor = Color.Gainsboro;
            inputTextBox.Font = outputTextBox.Font;
            inputTextBox.KeyDown += InputTextBox_KeyDown;
            // 
            // commandHistoryToolStripMenuItem
            // 
            commandHistoryToolStripMenuItem.Name = "commandHistoryToolStripMenuItem";
            commandHistoryToolStripMenuItem.Text = "Command history";
            commandHistoryToolStripMenuItem.Click += (sender, e) => viewModel.SendCommandHistoryFormMessage();
            // 
            // terminalContextMenuStrip
            // 
            terminalContextMenuStrip.Items.Add(commandHistoryToolStripMenuItem);
            terminalContextMenuStrip.Name = "terminalContextMenuStrip";
            // 
            // CommandTerminal
            // 
            Controls.Add(outputTextBox);
            Controls.Add(inputTextBox);
            ContextMenuStrip = terminalContextMenuStrip;
            outputTextBox.ContextMenuStrip = terminalContextMenuStrip;
            Size = new Size(600, 400);
        }

        private void SubscribeTerminalEvents()
        {
            OnConsoleOutput += (sender, args) => BeginInvoke(new Action(() => outputTextBox.AppendText(args.Content)));
            viewModel.FireStartConsole += (sender, args) => StartConsole();
            viewModel.FireCloseConsole += (sender, args) => CloseConsole();
            viewModel.FireChangeColor += (sender, args) => SetBackColor(args.HexColorCode);
            viewModel.FireChangeFontColor += (sender, args) => SetForeColor(args.HexColorCode);
            viewModel.FireChangeFont += (sender, args) => SetFont(args.FontString);
            // The working directory is kept by the view model and used at the next start.
            viewModel.FireSetControlSettings += (sender, args) =>
            {
                SetBackColor(args.BackColor);
                SetForeColor(args.ForeColor);
                SetFont(args.Font);
            };
            viewModel.FireInsertCommandToTerminal += (sender, args) =>
            {
                inputTextBox.Text = args.Command;
                inputTextBox.SelectionStart = inputTextBox.TextLength;
                inputTextBox.Focus();
            };
        }

        private void StartConsole()
        {
            var comspec = Environment.GetEnvironmentVariable("ComSpec");
            var startInfo = new ProcessStartInfo(string.IsNullOrEmpty(comspec) ? "cmd.exe" : comspec)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            if (!string.IsNullOrEmpty(viewModel.CurrentWorkingDirectory))
            {
                startInfo.WorkingDirectory = viewModel.CurrentWorkingDirectory;
            }
            consoleProcess = Process.Start(startInfo);
            ReadOutput(consoleProcess.StandardOutput);
            ReadOutput(consoleProcess.StandardError);
        }

        /// <summary>
        /// Passes on what the interpreter writes as it comes, prompts without a line end included.
        /// </summary>
        private void ReadOutput(StreamReader reader)
        {
            Task.Run(async () =>
            {
                var buffer = new char[4096];
                int count;
                while ((count = await reader.ReadAsync(buffer, 0, buffer.Length)) > 0)
                {
                    OnConsoleOutput?.Invoke(this, new ConsoleEventArgs(new string(buffer, 0, count)));
                }
            });
        }

        private void CloseConsole()
        {
            if (consoleProcess != null && !consoleProcess.HasExited)
            {
                consoleProcess.Kill();
            }
        }

        private void InputTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
            {
                return;
            }
            e.SuppressKeyPress = true;
            var line = inputTextBox.Text;
            inputTextBox.Clear();
            RunLine(line);
        }

        /// <summary>
        /// Saves the line to the history, then opens the custom command it names or sends it to
        /// the interpreter.
        /// </summary>
        private void RunLine(string line)
        {
            OnConsoleInput?.Invoke(this, new ConsoleEventArgs(line));
            if (!string.IsNullOrWhiteSpace(line))
            {
                new CommandHistoryDBManager().Insert(new CommandHistoryViewModel { Command = line });
                WeakReferenceMessenger.Default.Send(new CommandsHistoryChangedMessage());
            }
            var command = viewModel.CustomCommands.FirstOrDefault(c => c.Alias == line.Trim());
            if (command != null)
            {
                _ = ProcessUtils.LaunchUrl(command.Path);
            }
            else if (consoleProcess != null && !consoleProcess.HasExited)
            {
                consoleProcess.StandardInput.WriteLine(line);
            }
        }

        private void SetBackColor(string hexColorCode)
        {
            if (!string.IsNullOrEmpty(hexColorCode))
            {
                outputTextBox.BackColor = inputTextBox.BackColor = ColorTranslator.FromHtml(hexColorCode);
            }
        }

        private void SetForeColor(string hexColorCode)
        {
            if (!string.IsNullOrEmpty(hexColorCode))
            {
                outputTextBox.ForeColor = inputTextBox.ForeColor = ColorTranslator.FromHtml(hexColorCode);
            }
        }

        private void SetFont(string fontString)
        {
            if (!string.IsNullOrEmpty(fontString))
            {
                outputTextBox.Font = inputTextBox.Font = (Font)new FontConverter().ConvertFromInvariantString(fontString);
            }
        }
    }
}
