using System.Windows.Forms.Design;

namespace Melmerix.CmdEasy.WinForms.Command
{
    /// <summary>
    /// Editor service for UITypeEditors used at run time, with no designer: the editor's form is
    /// shown as a dialog, and FormClosed is raised once it has closed.
    /// </summary>
    public class WindowsFormsEditorService : IWindowsFormsEditorService
    {
        public static event EventHandler FormClosed;

        public DialogResult ShowDialog(Form dialog)
        {
            var result = dialog.ShowDialog();
            FormClosed?.Invoke(dialog, EventArgs.Empty);
            return result;
        }

        public void DropDownControl(Control control)
        {
        }

        public void CloseDropDown()
        {
        }
    }
}
