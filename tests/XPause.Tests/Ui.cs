using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using XPause;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XPause.Tests
{
    /// <summary>
    /// Drives frmMain as a user does: its handlers, and the modal boxes they open.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static string Data(string name)
        {
            return Path.GetFullPath(Path.Combine("Data", name));
        }

        public static string S(string key)
        {
            return frmMain.rm.GetString(key);
        }

        /// <summary>Runs a handler of frmMain (or any method) by name.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, Any);
            if (args.Length == 0 && m.GetParameters().Length == 2)
            {
                args = new object[] { target, EventArgs.Empty };
            }
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public static T Get<T>(object target, string field)
        {
            Type type = target.GetType();
            while (type.GetField(field, Any) == null)
            {
                type = type.BaseType;
            }
            return (T)type.GetField(field, Any).GetValue(target);
        }

        /// <summary>Runs a Validating handler on a box with this text; true when it keeps the focus.</summary>
        public static bool Leave(frmMain form, TextBox box, string text, string handler = "txtConLat_Validating")
        {
            box.Text = text;
            var e = new System.ComponentModel.CancelEventArgs();
            Call(form, handler, box, e);
            return e.Cancel;
        }

        /// <summary>
        /// Runs act while the modal boxes it opens are answered: each message box is read and
        /// closed; each other box gets the next answer: a file name or several ("a" "b") for a
        /// file dialog, null to cancel it, or an action on the form. Returns the messages.
        /// </summary>
        public static List<string> Modal(Action act, params object[] answers)
        {
            var messages = new List<string>();
            var next = new Queue<object>(answers);
            var timer = new System.Windows.Forms.Timer { Interval = 150 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add(Get<string>(f, "msgbox_text"));
                        f.Close();
                        continue;
                    }
                    object answer = next.Dequeue();
                    FileDialog dialog = f.GetType().GetField("owner", Any)?.GetValue(f) as FileDialog;
                    if (answer is Action<Form>)
                    {
                        ((Action<Form>)answer)(f);
                    }
                    else if (answer == null)
                    {
                        Get<Button>(dialog, "cancelButton").PerformClick();
                    }
                    else
                    {
                        Get<ComboBox>(dialog, "fileNameComboBox").Text = (string)answer;
                        Get<Button>(dialog, "openSaveButton").PerformClick();
                    }
                }
            };
            timer.Start();
            try
            {
                act();
            }
            finally
            {
                timer.Dispose();
            }
            Assert.Empty(next);
            return messages;
        }

        /// <summary>
        /// Starts the FSX stand-in on a flight south of Seattle, with the "SIMVAR=value" lines
        /// given taking the place of its own; null: FSX isn't running.
        /// </summary>
        public static string Flight(params string[] changes)
        {
            string path = null;
            if (changes != null)
            {
                path = Path.GetTempFileName();
                File.WriteAllLines(path, new[] { "PLANE LATITUDE=47.3", "PLANE LONGITUDE=-122.35", "PLANE ALTITUDE=12000",
                    "PLANE HEADING DEGREES TRUE=180", "AIRSPEED INDICATED=250", "GROUND VELOCITY=280", "STALL SPEED=110",
                    "MAX SPEED=340", "FUEL TOTAL QUANTITY=800", "FUEL FLOW GPH=300", "LOCAL TIME=10:30:00" }.Concat(changes));
            }
            Environment.SetEnvironmentVariable("FSX_FLIGHT", path);
            return path;
        }

        /// <summary>File > connect, as a user clicks it, then waits for the first data.</summary>
        public static void Connect(frmMain form)
        {
            Call(form, "MenuItem13_Click");
            WaitFor(() => form.fsux.CurState.IsRunning);
        }

        public static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 50 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(condition());
        }
    }

    /// <summary>A main window for each test, closed with its capture afterwards.</summary>
    public abstract class MainWindowTest : IDisposable
    {
        internal readonly frmMain form;

        static MainWindowTest()
        {
            // A fault in a handler fails the test instead of opening Mono's error box.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
        }

        protected MainWindowTest()
        {
            Ui.Flight(null);
            form = new frmMain();
            form.LogFolder = Ui.Data("");
            form.Show();
        }

        public void Dispose()
        {
            if (form.MenuItem13.Text != Ui.S("S9"))
            {
                Ui.Call(form, "EndCapture", new object[0]);
            }
            form.Dispose();
            string flight = Environment.GetEnvironmentVariable("FSX_FLIGHT");
            if (flight != null)
            {
                File.Delete(flight);
            }
        }
    }
}
