// Stand-in for VEGAS Pro's scripting API: the custom command and dock window types that VEGAS hands an extension.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ScriptPortal.Vegas
{
    public interface ICustomCommandModule
    {
        void InitializeModule(Vegas vegas);
        void TerminateModule();
        ICollection GetCustomCommands();
    }

    public enum CommandCategory { Macros }

    public class CustomCommand
    {
        public CustomCommand(CommandCategory category, string name)
        {
            Enabled = true;
        }

        public string MenuItemName { get; set; }
        public string DisplayName { get; set; }
        public string IconFile { get; set; }
        public bool Enabled { get; set; }
        public bool Checked { get; set; }

        public event EventHandler MenuPopup;
        public event EventHandler Invoked;

        // VEGAS's part: the user opens the menu holding the command.
        public void RaiseMenuPopup()
        {
            if (MenuPopup != null) MenuPopup(this, EventArgs.Empty);
        }

        // VEGAS's part: the user chooses the command from the menu.
        public void Invoke()
        {
            if (Enabled && Invoked != null) Invoked(this, EventArgs.Empty);
        }
    }

    public enum DockWindowStyle { DockRight }

    public class DockableControl : UserControl
    {
        internal readonly string InternalName;

        public DockableControl(string internalName)
        {
            InternalName = internalName;
        }

        public string DisplayName { get; set; }
        public CustomCommand AutoLoadCommand { get; set; }
        public bool PersistDockWindowState { get; set; }

        public virtual DockWindowStyle DefaultDockWindowStyle
        {
            get { return DockWindowStyle.DockRight; }
        }

        public virtual Size DefaultFloatingSize
        {
            get { return new Size(400, 300); }
        }
    }
}
