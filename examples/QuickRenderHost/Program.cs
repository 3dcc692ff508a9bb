// Plays VEGAS Pro's part in starting the extension: opens a project, loads QuickRenderCCM, and lets the user
// choose its command from the menu, which opens the "Quick Render" dock; runs until that window is closed.
using System;
using System.Windows.Forms;
using ScriptPortal.Vegas;
using VEGASQuickRender;

namespace QuickRenderHost
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Vegas vegas = new Vegas(args.Length > 0 ? args[0] : null);
            QuickRenderCCM module = new QuickRenderCCM();
            module.InitializeModule(vegas);
            foreach (CustomCommand command in module.GetCustomCommands())
            {
                command.RaiseMenuPopup();
                if (command.Enabled)
                    command.Invoke();
                else
                    Console.WriteLine("\"" + command.DisplayName + "\" is disabled: the project has no events.");
            }
            if (Application.OpenForms.Count > 0) Application.Run(Application.OpenForms[0]);
            module.TerminateModule();
        }
    }
}
