using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs test bodies on one long-lived UI thread (as the program's own message loop would) and
    /// answers the modal dialogs and message boxes they open.
    /// </summary>
    public static class Ui
    {
        private static Form host;
        private static readonly List<Func<Form, bool>> answers = new List<Func<Form, bool>>();
        private static readonly HashSet<Form> handled = new HashSet<Form>();

        /// <summary>Texts of the message boxes closed since the last Run.</summary>
        public static readonly List<string> Messages = new List<string>();
        /// <summary>Result given to each message box (Yes/OK by default).</summary>
        public static DialogResult MessageResult = DialogResult.Yes;

        public static void Run(Action body)
        {
            Start();
            Exception err = null;
            host.Invoke((MethodInvoker)(() =>
            {
                Messages.Clear();
                MessageResult = DialogResult.Yes;
                try { body(); }
                catch (Exception e) { err = e; }
                finally { answers.Clear(); }
            }));
            if (err != null)
            {
                ExceptionDispatchInfo.Capture(err is TargetInvocationException && err.InnerException != null ? err.InnerException : err).Throw();
            }
        }

        /// <summary>Answers the next dialog of type T when it is shown (fill it in, then close it).</summary>
        public static void Answer<T>(Action<T> answer) where T : Form
        {
            answers.Add(f =>
            {
                T t = f as T;
                if (t == null) return false;
                answer(t);
                return true;
            });
        }

        /// <summary>Answers the next file or folder dialog with this path (OK).</summary>
        public static void AnswerFile(string path)
        {
            answers.Add(f =>
            {
                FieldInfo ownerField = f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic);
                if (f.GetType().Name != "DialogForm" || ownerField == null) return false;
                object dialog = ownerField.GetValue(f);
                if (dialog is FileDialog)
                {
                    // typed into the file name box, then the Open/Save button
                    FieldInfo box = typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic);
                    FieldInfo ok = typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic);
                    ((ComboBox)box.GetValue(dialog)).Text = path;
                    ((Button)ok.GetValue(dialog)).PerformClick();
                }
                else if (dialog is FolderBrowserDialog)
                {
                    ((FolderBrowserDialog)dialog).SelectedPath = path;
                    f.DialogResult = DialogResult.OK;
                }
                else
                    return false;
                return true;
            });
        }

        /// <summary>Pumps messages for a while (timers, invokes from worker threads).</summary>
        public static void Wait(int ms, Func<bool> until = null)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end && (until == null || !until()))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static void Start()
        {
            if (host != null) return;
            string dir = App.Dir;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread t = new Thread(() =>
            {
                host = new Form { ShowInTaskbar = false, Opacity = 0 };
                IntPtr h = host.Handle;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => Poll();
                timer.Start();
                ready.Set();
                Application.Run();
            });
            t.IsBackground = true;
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            ready.WaitOne();
        }

        private static void Poll()
        {
            foreach (Form f in new List<Form>(EnumForms()))
            {
                if (f == host || !f.Visible || !f.Modal || handled.Contains(f)) continue;
                if (f.GetType().Name == "MessageBoxForm")
                {
                    handled.Add(f);
                    FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Messages.Add(fi != null ? (string)fi.GetValue(f) : f.Text); 
                    f.DialogResult = MessageResult;
                    f.Close();
                    continue;
                }
                for (int i = 0; i < answers.Count; i++)
                {
                    // taken off before it runs: an answer may open another dialog, polled meanwhile
                    Func<Form, bool> answer = answers[i];
                    answers.RemoveAt(i);
                    handled.Add(f);
                    if (answer(f)) break;
                    answers.Insert(i, answer);
                    handled.Remove(f);
                }
            }
        }

        private static IEnumerable<Form> EnumForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }
    }
}
