// Test helpers: run a body on an STA thread with a WinForms timer that answers the program's
// message boxes and its file and folder dialogs, and reach the forms' private controls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NSF_Export.Tests
{
    static class Ui
    {
        public static readonly string Samples = FindSamples();
        /// <summary>Texts of the message boxes answered during the last Run.</summary>
        public static List<string> Messages = new List<string>();
        /// <summary>Answer given to the next message boxes (OK where the box has no such button).</summary>
        public static DialogResult Answer = DialogResult.OK;
        const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;
        static readonly Queue<string[]> dialogAnswers = new Queue<string[]>();

        static string FindSamples()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "Domino", "samples"))) dir = dir.Parent;
            return Path.Combine(dir.FullName, "stubs", "Domino", "samples");
        }

        /// <summary>Copies a sample database to a fresh folder, so each test opens its own file.</summary>
        public static string Sample(string name, string folder = null)
        {
            folder = folder ?? NewFolder();
            string path = Path.Combine(folder, name);
            File.Copy(Path.Combine(Samples, name), path);
            return path;
        }

        /// <summary>Writes a stand-in database (README's format) holding these views to a fresh folder.</summary>
        public static string Database(string name, string views)
        {
            string path = Path.Combine(NewFolder(), name);
            File.WriteAllText(path, "<database>" + views + "</database>");
            return path;
        }

        public static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "nsf-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>The next file dialog answers OK with these paths; a folder dialog answers OK
        /// with the SelectedPath that the test gave it.</summary>
        public static void ChooseNext(params string[] paths) { dialogAnswers.Enqueue(paths); }

        /// <summary>One UI thread serves every test: the first thread that makes a control is where
        /// Mono's WinForms posts the BackgroundWorker's completion, whichever thread started it.</summary>
        static readonly Control ui = StartUiThread();

        static Control StartUiThread()
        {
            Control control = null;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                var timer = new System.Windows.Forms.Timer { Interval = 150 };
                timer.Tick += (s, e) => AnswerOpenDialogs();
                timer.Start();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            return control;
        }

        public static void Run(Action body)
        {
            Messages = new List<string>();
            Exception error = null;
            var done = new ManualResetEvent(false);
            ui.BeginInvoke((Action)(() =>
            {
                try { body(); }
                catch (Exception ex) { error = ex; }
                finally
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose();
                    // Finalizers free drawing objects (libgdiplus) that are not safe to free while this
                    // thread draws: run them now, while it waits.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    done.Set();
                }
            }));
            if (!done.WaitOne(TimeSpan.FromMinutes(4))) throw new TimeoutException("the form did not finish");
            Answer = DialogResult.OK;
            dialogAnswers.Clear();
            if (error != null) throw new Exception("failed in the UI thread", error);
        }

        static void AnswerOpenDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                string type = f.GetType().FullName;
                if (type.EndsWith("MessageBoxForm"))
                {
                    Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                    var buttons = All(f).OfType<Button>().ToList();
                    string text = Answer.ToString();
                    (buttons.FirstOrDefault(b => b.Text.Replace("&", "") == text) ?? buttons.First()).PerformClick();
                }
                else if (type.EndsWith("CommonDialog+DialogForm") && dialogAnswers.Count > 0)
                {
                    string[] paths = dialogAnswers.Dequeue();
                    var buttons = All(f).OfType<Button>().ToList();
                    var owner = f.GetType().GetField("owner", Hidden).GetValue(f) as FileDialog;
                    if (owner != null)
                    {
                        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Hidden).GetValue(owner)).Text = string.Join(" ", paths.Select(p => "\"" + p + "\""));
                        buttons.First(b => b.Text == "Open").PerformClick();
                    }
                    else
                        buttons.First(b => b.Text == "OK").PerformClick();
                }
            }
        }

        public static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (var y in All(x)) yield return y;
            }
        }

        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        /// <summary>Calls a form's event handler by name, as its control would.</summary>
        public static void Call(object form, string handler, EventArgs args = null)
        {
            var method = form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            method.Invoke(form, new object[] { form, args ?? EventArgs.Empty });
        }
    }
}
