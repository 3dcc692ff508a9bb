/*
 * Adds a Macros menu command to VEGAS that opens a dockable Quick Render panel, and enables the
 * command only while the current project has at least one track event. InitializeModule keeps the
 * host, sets the names and icon, and subscribes to event-count changes, while TerminateModule
 * removes that subscription. GetCustomCommands attaches the popup and invoke handlers and hands
 * the single command to the host. Invoking the command brings forward an existing dock view by its
 * key or creates a QuickRenderDock, which builds its QRend content when it loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using ScriptPortal.Vegas;

namespace VEGASQuickRender
{
    // ------------------------------------------------------------------------
    // COMMANDS MENU ENTRY POINT
    // ------------------------------------------------------------------------
    public class QuickRenderCCM : ScriptPortal.Vegas.ICustomCommandModule
    {
        public Vegas vegas = null;

        private readonly CustomCommand CCM = new CustomCommand(CommandCategory.Macros, "VEGASQuickRender");

        public void InitializeModule(Vegas vegasInstance)
        {
            this.vegas = vegasInstance;
            CCM.MenuItemName = "VEGAS Quick Render";
            CCM.DisplayName = "VEGAS Quick Render";

            // Any failure while building the icon path is swallowed, so the command simply has no
            // icon and initialization continues.
            try 
            {
                string dllPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                CCM.IconFile = System.IO.Path.Combine(dllPath, "VEGAS Quick Render.dll.png");
            } 
            catch 
            {
            }

            if (this.vegas != null)
            {
                this.vegas.TrackEventCountChanged += new EventHandler(OnProjectEventsChanged);
            }

            UpdateCommandState();
        }

        public void TerminateModule()
        {
            if (this.vegas != null)
            {
                // A new delegate still removes the earlier subscription because delegates compare
                // equal by target and method.
                this.vegas.TrackEventCountChanged -= new EventHandler(OnProjectEventsChanged);
            }
        }

        public ICollection GetCustomCommands()
        {
            CCM.MenuPopup += new EventHandler(HandleMenuPopup);
            CCM.Invoked += new EventHandler(HandleInvoked);

            return new CustomCommand[] { CCM };
        }

        private void OnProjectEventsChanged(object sender, EventArgs e)
        {
            UpdateCommandState();
        }

        private void HandleMenuPopup(object sender, EventArgs args)
        {
            // The checkmark shows whether a dock view with this key is currently loaded.
            CCM.Checked = vegas.FindDockView("QuickRenderInternal");
            UpdateCommandState();
        }

        private void UpdateCommandState()
        {
            // For example, with one empty track and one track holding three events, the loop skips
            // the first, sets true at the second and stops; with no project the command stays
            // disabled.
            bool hasEvents = false;
            if (vegas != null && vegas.Project != null)
            {
                foreach (Track track in vegas.Project.Tracks)
                {
                    if (track.Events.Count > 0)
                    {
                        hasEvents = true;
                        break;
                    }
                }
            }

            CCM.Enabled = hasEvents;
        }

        private void HandleInvoked(object sender, EventArgs args)
        {
            // A new dock is created only when activation finds no loaded view with this key, which
            // must match the key passed to the QuickRenderDock base constructor.
            if (!vegas.ActivateDockView("QuickRenderInternal"))
            {
                QuickRenderDock dockView = new QuickRenderDock(vegas);

                dockView.AutoLoadCommand = CCM;
                dockView.PersistDockWindowState = true;

                vegas.LoadDockView(dockView);
            }
        }
    }

    // ------------------------------------------------------------------------
    // UI DOCK MANAGEMENT
    // ------------------------------------------------------------------------
    public class QuickRenderDock : DockableControl
    {
        /// <summary>
        /// This key is the one the command module uses with FindDockView and ActivateDockView.
        /// </summary>
        public QuickRenderDock(Vegas vegasInstance) : base("QuickRenderInternal")
        {
            this.vegas = vegasInstance;
            this.DisplayName = "Quick Render";
        }

        private QRend mainControl = null;
        private Vegas vegas = null;

        public override DockWindowStyle DefaultDockWindowStyle
        {
            get { return (DockWindowStyle.DockRight); }
        }

        public override Size DefaultFloatingSize
        {
            get { return (new Size(770, 400)); }
        }

        protected override void OnLoad(EventArgs args)
        {
            // The content is created on load rather than in the constructor and fills the whole
            // dock.
            mainControl = new QRend(vegas);

            mainControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(mainControl);
        }
    }
}
