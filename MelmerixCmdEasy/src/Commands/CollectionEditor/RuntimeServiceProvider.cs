/*
 * Gives a UITypeEditor the minimal service context it needs outside a designer. GetService answers
 * only IWindowsFormsEditorService requests, with a new WindowsFormsEditorService on each call. The
 * ITypeDescriptorContext members report no container, instance or property, and allow every
 * change.
 */
using System;
using System.ComponentModel;
using Melmerix.CmdEasy.WinForms.Command;
using System.Windows.Forms.Design;

namespace Melmerix.CmdEasy.Commands.CollectionEditor
{
    public class RuntimeServiceProvider : IServiceProvider, ITypeDescriptorContext
    {
        /// <summary>
        /// Explicitly implemented, so this method is reachable only through an IServiceProvider
        /// reference, as EditValue uses it.
        /// </summary>
        object IServiceProvider.GetService(Type serviceType)
        {

            if (serviceType == typeof(IWindowsFormsEditorService))
            {
                return new WindowsFormsEditorService();
            }
            return null;
        }

        #region Implemented of ITypeDescriptorContext

        public void OnComponentChanged()
        {
        }

        public IContainer Container
        {
            get { return null; }
        }

        public bool OnComponentChanging()
        {
            return true;
        }

        public object Instance
        {
            get { return null; }
        }

        public PropertyDescriptor PropertyDescriptor
        {
            get { return null; }
        }

        #endregion
    }
}
