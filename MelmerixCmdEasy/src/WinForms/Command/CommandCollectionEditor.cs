using System.ComponentModel.Design;

namespace Melmerix.CmdEasy.WinForms.Command
{
    /// <summary>
    /// Collection editor of the custom commands (the item type comes from CommandCollection's
    /// indexer); FormClosed tells when its form has closed, so the
    /// edited list can be saved.
    /// </summary>
    public class CommandCollectionEditor : CollectionEditor
    {
        public static event FormClosedEventHandler FormClosed;

        public CommandCollectionEditor(Type type)
            : base(type)
        {
        }

        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm form = base.CreateCollectionForm();
            form.FormClosed += (sender, e) => FormClosed?.Invoke(sender, e);
            return form;
        }
    }
}
