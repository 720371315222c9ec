using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Melmerix.CmdEasy.Shared.ViewModel;

namespace Melmerix.CmdEasy.WinForms.Command
{
    /// <summary>
    /// The custom commands. A PropertyGrid shows the collection as one expandable entry per
    /// command, named after the command; its editor is the CommandCollectionEditor.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CommandCollection : CollectionBase, ICustomTypeDescriptor
    {
        #region Collection methods

        public void Add(CommandViewModel command)
        {
            List.Add(command);
        }

        public void Remove(CommandViewModel command)
        {
            List.Remove(command);
        }

        /// <summary>
        /// Typed indexer; the collection editor takes the type of new items from it.
        /// </summary>
        public CommandViewModel this[int index]
        {
            get { return (CommandViewModel)List[index]; }
        }

        public override string ToString()
        {
            return string.Format("{0} commands", Count);
        }

        #endregion

        #region Implementation of ICustomTypeDescriptor

        public object GetEditor(Type editorBaseType)
        {
            if (editorBaseType == typeof(UITypeEditor))
            {
                return new CommandCollectionEditor(typeof(CommandCollection));
            }
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        /// <summary>
        /// One descriptor per command, in the collection's order.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            var descriptors = new PropertyDescriptorCollection(null);
            for (int i = 0; i < List.Count; i++)
            {
                descriptors.Add(new CommandPropertyDescriptor(this[i], i));
            }
            return descriptors;
        }

        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }

        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }

        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }

        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }

        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }

        public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }

        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }

        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }

        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }

        #endregion
    }

    /// <summary>
    /// Describes one command of a CommandCollection, found at index, as a property of the
    /// collection. It keeps the command, so a grid item of a removed command still shows it.
    /// </summary>
    public class CommandPropertyDescriptor : PropertyDescriptor
    {
        private readonly CommandViewModel _command;

        public CommandPropertyDescriptor(CommandViewModel command, int index)
            : base("#" + index.ToString(), null)
        {
            _command = command;
        }

        /// <summary>
        /// The command's name; a new command without one shows its index, e.g. "#3".
        /// </summary>
        public override string DisplayName
        {
            get { return _command.Name ?? Name; }
        }

        public override string Description
        {
            get { return _command.Path; }
        }

        public override Type ComponentType
        {
            get { return typeof(CommandCollection); }
        }

        public override bool IsReadOnly
        {
            get { return true; }
        }

        public override Type PropertyType
        {
            get { return typeof(CommandViewModel); }
        }

        public override object GetValue(object component)
        {
            return _command;
        }

        public override bool CanResetValue(object component) { return false; }

        public override void ResetValue(object component) { }

        public override void SetValue(object value, object component) { }

        public override bool ShouldSerializeValue(object component) { return false; }
    }
}
