/*
 * Runs the terminal control next to a commands grid in a WinForms host, with ComSpec set to
 * /bin/sh so that a POSIX shell serves as the interpreter. Tests talk to the terminal only through
 * messenger messages and simulated Enter presses on its input line, then pump the message loop
 * until the output, the history database or a file shows the result. Start must send the working
 * directory before the start message, and Dispose sends the close message before the host goes
 * away.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using CommunityToolkit.Mvvm.Messaging;
using Melmerix.CmdEasy.Shared.DataProviders.DBManagers;
using Melmerix.CmdEasy.Shared.Messages;
using Melmerix.CmdEasy.Shared.Messages.CommandConfiguration;
using Melmerix.CmdEasy.Shared.Messages.CommandTerminal;
using Melmerix.CmdEasy.WinForms.UserControls;
using Xunit;

namespace MelmerixCmdEasy.Tests
{
    public class CommandTerminalTests : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor, so both controls exist when the host is
        /// built from them.
        /// </summary>
        private readonly CommandTerminal terminal = new CommandTerminal { Dock = DockStyle.Fill };
        private readonly CommandsPropertyGrid grid = new CommandsPropertyGrid { Dock = DockStyle.Left };
        private readonly WinFormsHost host;
        private readonly string folder;

        public CommandTerminalTests()
        {
            // Must be set before the terminal starts, because the test expects it to launch
            // whatever ComSpec names.
            Environment.SetEnvironmentVariable("ComSpec", "/bin/sh");
            host = new WinFormsHost(terminal, grid);
            // The working directory each test uses, and the text that "pwd" must print.
            folder = Melmerix.CmdEasy.Context.AppDataContext.AppPath;
        }

        public void Dispose()
        {
            // Closes the shell first so no process outlives the test, then tears down the form.
            WeakReferenceMessenger.Default.Send(new CloseTerminalMessage());
            host.Dispose();
        }

        /// <summary>
        /// Single() throws unless the terminal has exactly one RichTextBox, which is the output
        /// pane.
        /// </summary>
        private RichTextBox Output => terminal.Controls.OfType<RichTextBox>().Single();

        /// <summary>
        /// Likewise exactly one TextBox, which is the input line.
        /// </summary>
        private TextBox Input => terminal.Controls.OfType<TextBox>().Single();

        /// <summary>
        /// Types a line into the input line and presses Enter.
        /// </summary>
        private void Enter(string line)
        {
            Input.Text = line;
            // OnKeyDown is protected, so reflection raises KeyDown with Enter directly, with no
            // focus or real keystroke needed.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Input, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        private void Start()
        {
            // The settings message comes first so the working directory is in place before the
            // process starts; sent the other way round, "pwd" would print another folder.
            WeakReferenceMessenger.Default.Send(new SetControlUserSettingsMessage { UserControlSettings = new ControlUserSettings { CurrentWorkingDirectory = folder } });
            WeakReferenceMessenger.Default.Send(new StartTerminalMessage());
        }

        [Fact]
        public void StartRunsTheInterpreterInTheWorkingDirectoryAndCloseEndsIt()
        {
            Start();
            Enter("pwd");
            // Pump spins the message loop until the output shows the folder; the output text is
            // the failure message, so a failure shows what did arrive.
            Assert.True(WinFormsHost.Pump(() => Output.Text.Contains(folder)), Output.Text);

            WeakReferenceMessenger.Default.Send(new CloseTerminalMessage());
            // Reads the private consoleProcess field; the process must exit within 5 s of the
            // close message.
            var process = (Process)typeof(CommandTerminal).GetField("consoleProcess", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(terminal);
            Assert.True(process.WaitForExit(5000));
        }

        [Fact]
        public void EnteredLinesRunAndGoToTheHistory()
        {
            Start();
            Enter("echo hello-terminal");
            Enter("ls /no-such-dir");

            // Both lines show up in the output, the failing ls included.
            Assert.True(WinFormsHost.Pump(() => Output.Text.Contains("hello-terminal\n") && Output.Text.Contains("no-such-dir")), Output.Text);
            // History keeps both lines in the order they were entered, the one that failed
            // included.
            Assert.Equal(new[] { "echo hello-terminal", "ls /no-such-dir" }, new CommandHistoryModelManager().GetAll().Select(h => h.Command));
            // Pressing Enter clears the input line.
            Assert.Empty(Input.Text);
        }

        [Fact]
        public void AliasOfAnAddedCommandOpensItsPath()
        {
            var bin = Path.Combine(folder, "bin");
            Directory.CreateDirectory(bin);
            var opened = Path.Combine(folder, "opened.txt");
            // A fake xdg-open that writes its first argument to opened.txt, so the test can see
            // which path the alias opened.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            // The script must be executable to be found and run through PATH.
            Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            // Prepending bin makes the fake script win over any real xdg-open on the system.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                Start();
                // Registers a command with alias "nt"; typing the alias must open this path.
                WeakReferenceMessenger.Default.Send(new AddCommandMessage { Name = "Notes", Alias = "nt", Path = "/tmp/notes.txt" });
                Enter("nt");

                // Waits for content as well as the file, since the redirect creates the file
                // before echo writes to it.
                Assert.True(WinFormsHost.Pump(() => File.Exists(opened) && File.ReadAllText(opened).Length > 0));
                // echo adds a newline, hence the trailing "\n".
                Assert.Equal("/tmp/notes.txt\n", File.ReadAllText(opened));
                // History records the alias as typed, not the path it opened.
                Assert.Equal("nt", new CommandHistoryModelManager().GetAll().Single().Command);
            }
            finally
            {
                // Restores PATH even on failure so later tests find the real tools.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void InsertedCommandWaitsAtTheInputLine()
        {
            // No Start here: inserting only fills the input line, so nothing runs and the history
            // stays empty.
            WeakReferenceMessenger.Default.Send(new InsertCommandToTerminalMessage { Command = "ipconfig /all" });

            Assert.Equal("ipconfig /all", Input.Text);
            Assert.Empty(new CommandHistoryModelManager().GetAll());
        }

        [Fact]
        public void StyleMessagesRestyleTheTerminalAndSettingsAreReplied()
        {
            WeakReferenceMessenger.Default.Send(new SetBackColorMessage { HexColorCode = "#102030" });
            WeakReferenceMessenger.Default.Send(new SetFontColorMessage { HexColorCode = "#A0B0C0" });
            // The font string gives family and size; 14pt must reach the output pane's font.
            WeakReferenceMessenger.Default.Send(new SetFontMessage { FontString = "Courier New, 14pt" });
            Assert.Equal(System.Drawing.Color.FromArgb(0x10, 0x20, 0x30), Output.BackColor);
            Assert.Equal(System.Drawing.Color.FromArgb(0xA0, 0xB0, 0xC0), Input.ForeColor);
            // The back colour is checked on the output and the fore colour on the input, so each
            // style reaches both controls.
            Assert.Equal(14F, Output.Font.Size);

            // One settings message carries all three styles and the working directory.
            var settings = new ControlUserSettings { TerminalBackColor = "#000080", TerminalForeColor = "#FFFF00", TerminalFont = "Courier New, 9pt", CurrentWorkingDirectory = folder };
            WeakReferenceMessenger.Default.Send(new SetControlUserSettingsMessage { UserControlSettings = settings });
            // Compares ARGB values because Color equality also weighs whether a colour is a named
            // one, so Navy would not equal the parsed "#000080".
            Assert.Equal(System.Drawing.Color.Navy.ToArgb(), Input.BackColor.ToArgb());
            Assert.Equal(System.Drawing.Color.Yellow.ToArgb(), Output.ForeColor.ToArgb());
            Assert.Equal(9F, Input.Font.Size);

            // A request message: Send returns it with Response set, and the reply must echo every
            // setting string unchanged.
            var reply = WeakReferenceMessenger.Default.Send(new GetTerminalUserSettingsMessage()).Response;
            Assert.Equal(new[] { "#000080", "#FFFF00", "Courier New, 9pt", folder }, new[] { reply.TerminalBackColor, reply.TerminalForeColor, reply.TerminalFont, reply.CurrentWorkingDirectory });
        }
    }
}
