// Stand-in for DevExpress WinForms, written for this project (only the members the program uses):
// DevExpress.DXperience.Demos — TutorialControlBase, ModuleInfo (a page known by name and type name,
// created on first read of TModule) and the static ModulesInfo list.

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.DXperience.Demos
{
    /// <summary>A page control.</summary>
    public class TutorialControlBase : XtraUserControl
    {
        /// <summary>No wait dialog is shown; kept so callers can call it from any thread.</summary>
        public virtual void CreateWaitDialog()
        {
        }
    }

    public class ModuleInfo
    {
        private readonly object sync = new object();
        private object module;
        private bool created;

        public ModuleInfo(string name, string typeName)
        {
            Name = name;
            TypeName = typeName;
        }

        public string Name { get; private set; }

        public string TypeName { get; private set; }

        /// <summary>
        /// The page, created on first read from TypeName (looked up in the loaded assemblies) with its
        /// parameterless constructor; a control without a Name gets the module's Name. Null when the
        /// type is not found.
        /// </summary>
        public object TModule
        {
            get
            {
                lock (sync)
                {
                    if (!created)
                    {
                        module = Create();
                        created = true;
                    }
                    return module;
                }
            }
        }

        private object Create()
        {
            Type type = FindType(TypeName);
            if (type == null)
            {
                return null;
            }
            object instance = Activator.CreateInstance(type);
            Control control = instance as Control;
            if (control != null && string.IsNullOrEmpty(control.Name))
            {
                control.Name = Name;
            }
            return instance;
        }

        private static Type FindType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }
            Type type = Type.GetType(typeName, false);
            if (type != null)
            {
                return type;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName, false);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }
    }

    public static class ModulesInfo
    {
        private static readonly List<ModuleInfo> items = new List<ModuleInfo>();

        /// <summary>The module with this name, or null.</summary>
        public static ModuleInfo GetItem(string name)
        {
            lock (items)
            {
                return items.Find(m => string.Equals(m.Name, name, StringComparison.Ordinal));
            }
        }

        public static void Add(ModuleInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }
            lock (items)
            {
                items.Add(info);
            }
        }
    }
}
