// Stand-in for Add-in Express's Outlook forms manager (AddinExpress.OL), which embeds an add-in's
// forms in Outlook's windows; Outlook cannot run here, so a form is shown as a window of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace AddinExpress.OL
{
    public enum ADXOlCachingStrategy { }
    public enum ADXRegionState { Hidden }
    public enum ADXOlExplorerAllowedDropRegions { }
    public enum ADXOlExplorerItemTypes { }
    public enum ADXOlExplorerLayout { }
    public enum ADXOlSplitterBehavior { }

    /// <summary>
    /// A form that the forms manager shows in an explorer. Its close button hides it, so that the
    /// same instance is shown again.
    /// </summary>
    public class ADXOlForm : Form
    {
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }

    public class ADXOlFormsManager : Component
    {
        private List<ADXOlFormsCollectionItem> items = new List<ADXOlFormsCollectionItem>();

        public ADXOlFormsManager(IContainer container)
        {
            container.Add(this);
        }

        public List<ADXOlFormsCollectionItem> Items
        {
            get { return items; }
        }

        public object Owner { get; private set; }

        public void SetOwner(object owner)
        {
            Owner = owner;
        }
    }

    public class ADXOlFormsCollectionItem : Component
    {
        private List<ADXOlForm> instances = new List<ADXOlForm>();

        public ADXOlFormsCollectionItem(IContainer container)
        {
            container.Add(this);
        }

        public bool AlwaysShowHeader { get; set; }
        public ADXOlCachingStrategy Cached { get; set; }
        public bool CloseButton { get; set; }
        public ADXRegionState DefaultRegionState { get; set; }
        public ADXOlExplorerAllowedDropRegions ExplorerAllowedDropRegions { get; set; }
        public ADXOlExplorerItemTypes ExplorerItemTypes { get; set; }
        public ADXOlExplorerLayout ExplorerLayout { get; set; }
        public string FormClassName { get; set; }
        public bool IsMinimizedStateAllowed { get; set; }
        public ADXOlSplitterBehavior Splitter { get; set; }
        public bool UseOfficeThemeForBackground { get; set; }
        public bool Enabled { get; set; }

        public int FormInstanceCount
        {
            get { return instances.Count; }
        }

        public ADXOlForm FormInstances(int index)
        {
            return instances[index];
        }

        /// <summary>
        /// When enabled, creates the one instance of FormClassName for the explorer, if it has
        /// none yet, and shows it.
        /// </summary>
        public void ApplyTo(object explorer)
        {
            if (!Enabled || instances.Count > 0)
            {
                return;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type formType = assembly.GetType(FormClassName);
                if (formType != null)
                {
                    ADXOlForm form = (ADXOlForm)Activator.CreateInstance(formType);
                    instances.Add(form);
                    form.Show();
                    return;
                }
            }
        }
    }
}
