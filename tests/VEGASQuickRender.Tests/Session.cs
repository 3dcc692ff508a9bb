// Test helper: plays VEGAS (on the stand-in) and the user. It writes a project and its media into a fresh folder,
// starts QuickRenderCCM as VEGAS does, opens the "Quick Render" dock from the command, clicks the panel's controls
// and answers the modal dialogs that appear (under Mono, dialogs and message boxes are Forms in Application.OpenForms).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ScriptPortal.Vegas;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VEGASQuickRender.Tests
{
    /// <summary>
    /// Each instance owns one temporary folder and one module lifetime; Dispose closes every open
    /// form, terminates the module and deletes the folder, so tests wrap it in using.
    /// </summary>
    public sealed class Session : IDisposable
    {
        /// <summary>
        /// Two video tracks and one audio track whose events use the media files the constructor
        /// writes, three regions and two further media entries, unused.wav and nested.veg.
        /// </summary>
        public const string Project = "video 1920 1080 25\nloop 2 4\nregion 0 3 Intro\nregion 3 5 Main\nregion 8 2\n" +
            "track video Camera\nevent 0 10 1 clip1.mp4\ntrack video\nevent 10 6 0 clip2.mp4\n" +
            "track audio Music\nevent 0 10 1 music.wav\nmedia unused.wav\nmedia nested.veg\n";

        /// <summary>
        /// The GUID in "N" format (no dashes) gives each session its own folder.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "qrender-" + Guid.NewGuid().ToString("N"));
        public readonly Vegas Vegas;
        public readonly QuickRenderCCM Module = new QuickRenderCCM();
        public readonly CustomCommand Command;
        /// <summary>
        /// Holds one "caption: text" entry per form first seen during a Click, plus "unanswered:
        /// ..." entries that make Click's final assertion fail.
        /// </summary>
        public readonly List<string> Dialogs = new List<string>();
        /// <summary>
        /// Null until Open runs; Get and Type read it, so Open must come first.
        /// </summary>
        public Control Panel;

        public Session(string project = Project)
        {
            // Settings are process-wide, so they are reset to give every test the same fallback
            // favourites; tests also run one at a time because of the assembly attribute above.
            Properties.Settings.Default.Reset();
            Directory.CreateDirectory(Folder);
            // Each media file holds a one-line description of its streams and length; clip2.mp4
            // has video only and music.wav audio only.
            File.WriteAllText(Path.Combine(Folder, "clip1.mp4"), "streams=video+audio length=10\n");
            File.WriteAllText(Path.Combine(Folder, "clip2.mp4"), "streams=video length=6\n");
            File.WriteAllText(Path.Combine(Folder, "music.wav"), "streams=audio length=10\n");
            File.WriteAllText(Path.Combine(Folder, "unused.wav"), "streams=audio length=3\n");
            File.WriteAllText(Path.Combine(Folder, "nested.veg"), "video 1920 1080 25\n");
            // With a null project no Test.veg is written and Vegas starts without a project path.
            if (project != null) File.WriteAllText(ProjectFile, project);
            Vegas = new Vegas(project != null ? ProjectFile : null);
            Module.InitializeModule(Vegas);
            // Single fails the session if the module offers no command or more than one.
            Command = Module.GetCustomCommands().Cast<CustomCommand>().Single();
        }

        public string ProjectFile
        {
            get { return Path.Combine(Folder, "Test.veg"); }
        }

        // The user chooses the command from VEGAS's menu: the dock opens holding the panel.
        public Control Open()
        {
            Command.RaiseMenuPopup();
            Command.Invoke();
            // The panel is reached by index: first child of the dock's first child.
            Panel = DockWindow().Controls[0].Controls[0];
            return Panel;
        }

        public static Form DockWindow()
        {
            // Returns null when the dock is closed, but throws if two forms share the caption.
            return Application.OpenForms.Cast<Form>().SingleOrDefault(f => f.Text == "Quick Render");
        }

        public T Get<T>(string name) where T : Control
        {
            // The recursive search reaches nested containers; Single makes a missing or duplicated
            // name fail the test.
            return (T)Panel.Controls.Find(name, true).Single();
        }

        public string Read(params string[] path)
        {
            // The segments are joined under Folder, so Read("Renders", "Test.mp3") reads
            // Folder/Renders/Test.mp3.
            return File.ReadAllText(Path.Combine(Folder, Path.Combine(path)));
        }

        // The user types into a text box of the panel.
        public void Type(string name, string text)
        {
            TextBox box = Get<TextBox>(name);
            // Focus moves away from any other control before the text changes, as the user's click
            // into the box would.
            box.Focus();
            box.Text = text;
        }

        public void Click(string name, params Action<Form>[] answers)
        {
            Click(Get<Control>(name), answers);
        }

        // Clicks a button or toggles a check box; each dialog that opens meanwhile gets the next answer, in order.
        public void Click(Control control, params Action<Form>[] answers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            // Forms already open, such as the dock, are marked seen so that only dialogs opened by
            // this click take answers.
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            DateTime deadline = DateTime.Now.AddSeconds(60);
            using (Timer timer = new Timer())
            {
                // A Windows Forms timer ticks on the UI thread, including while a modal dialog's
                // message loop runs, which is how dialogs opened inside PerformClick are found.
                timer.Interval = 50;
                timer.Tick += (s, e) =>
                {
                    if (DateTime.Now > deadline)
                    {
                        Dialogs.Add("unanswered: timed out");
                        // Closing the modal forms lets the blocked click return; the entry above
                        // makes the test fail.
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) form.Close();
                    }
                    // seen.Add is true only the first time, so each visible form is described and
                    // answered once.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && seen.Add(f)).ToList())
                    {
                        Dialogs.Add(Describe(form));
                        // Answers go to dialogs in the order they appear; a dialog with none left
                        // gets null and is reported below.
                        Action<Form> answer = queue.Count > 0 ? queue.Dequeue() : null;
                        // Posting the answer lets the tick handler return first, so a dialog the
                        // answer opens is found by a later tick.
                        form.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                if (answer == null) throw new InvalidOperationException("no answer left");
                                answer(form);
                            }
                            catch (Exception ex)
                            {
                                Dialogs.Add("unanswered: " + ex.Message);
                                // A failing answer, including a failed assertion inside it, is
                                // recorded and its dialog closed so the click can return.
                                form.Close();
                            }
                        }));
                    }
                };
                timer.Start();
                // Any control that is not a check box is cast to Button, so other types throw.
                if (control is CheckBox) ((CheckBox)control).Checked = !((CheckBox)control).Checked;
                else ((Button)control).PerformClick();
            }
            // An answer left over means an expected dialog never appeared.
            Assert.Empty(queue);
            Assert.DoesNotContain(Dialogs, d => d.StartsWith("unanswered"));
        }

        // Presses the dialog's buttons with these texts, one after the other.
        public static Action<Form> Press(params string[] texts)
        {
            return form =>
            {
                // PerformClick runs synchronously; if a press opens a modal dialog, the next press
                // waits until it closes.
                foreach (string text in texts) Find<Button>(form, text).PerformClick();
            };
        }

        public static T Find<T>(Control parent, string text) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                // Depth-first: the first match in control order wins.
                if (c is T && c.Text == text) return (T)c;
                T found = Find<T>(c, text);
                if (found != null) return found;
            }
            // Only the top-level form throws on a miss; nested calls return null so siblings are
            // still searched.
            if (parent is Form) throw new InvalidOperationException("'" + text + "' not found in " + parent.Text);
            return null;
        }

        // A dialog's caption and its message (Mono's message box keeps it in msgbox_text) or its labels' texts.
        private static string Describe(Form form)
        {
            // The field is absent on ordinary forms, so field is null and the labels are joined
            // instead.
            FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            string text = field != null ? (string)field.GetValue(form) : string.Join(" ", form.Controls.OfType<Label>().Select(l => l.Text));
            return form.Text + ": " + text;
        }

        public void Dispose()
        {
            // ToList copies the collection because closing a form removes it from OpenForms.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
            Module.TerminateModule();
            Directory.Delete(Folder, true);
        }
    }
}
