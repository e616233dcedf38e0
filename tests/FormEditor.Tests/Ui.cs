/*
 * Supports WinForms tests. Run executes a body on a fresh STA thread, disposes every form left
 * open, and rethrows any failure on the calling thread. Pump stands in for the message loop
 * between steps, and Field and Call reach private members by reflection. Dialogs answers modal
 * windows by polling Application.OpenForms from a UI timer whose ticks keep arriving while a modal
 * loop blocks the test body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FormEditor.Tests
{
    /// <summary>
    /// Runs a test body on its own STA thread, as the program runs, and answers the dialogs that
    /// the body opens in the order given: each step gets the next modal form that appears.
    /// </summary>
    internal static class Ui
    {
        public static void Run(Action body)
        {
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    body();
                }
                catch (Exception ex)
                {
                    // Caught on the UI thread, because an exception that escapes a thread's
                    // delegate would not reach the test runner and would end the process.
                    failure = ex;
                }
                finally
                {
                    // ToList takes a copy first, because disposing a form removes it from
                    // OpenForms while the loop is still reading it.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        form.Dispose();
                    }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                // Rethrown on the runner's thread so the test fails there, with the caught
                // exception kept as the inner exception.
                throw new Exception(failure.Message, failure);
            }
        }

        /// <summary>Runs the message loop's work for a while: messages, then its Idle.</summary>
        public static void Pump(int milliseconds = 200)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                // DoEvents handles queued messages but does not raise Idle, so Idle is raised
                // explicitly for handlers that refresh the UI. The do loop runs at least once,
                // even for zero milliseconds.
                Application.DoEvents();
                Application.RaiseIdle(EventArgs.Empty);
                Thread.Sleep(10);
            }
            while (DateTime.Now < end);
        }

        /// <summary>Answers the next dialogs with these steps; Messages holds each one's text.</summary>
        public static Dialogs Answer(params Action<Form>[] steps)
        {
            return new Dialogs(steps);
        }

        /// <summary>A step that presses the dialog's button with this text.</summary>
        public static Action<Form> Press(string buttonText)
        {
            // Ampersands mark mnemonics, so a button labelled &OK matches OK. First throws if no
            // button has that text.
            return dialog => Controls(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == buttonText).PerformClick();
        }

        public static IEnumerable<Control> Controls(Control parent)
        {
            // Depth first: each child comes right before its own descendants.
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Controls(child))
                {
                    yield return grandChild;
                }
            }
        }

        public static T Field<T>(object owner, string name)
        {
            // Finds non-public instance fields on the runtime type. The cast throws if the field
            // holds another type.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            // Invokes a non-public instance method on the runtime type and returns its result
            // boxed, or null for a void method.
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        public sealed class Dialogs
        {
            private readonly Queue<Action<Form>> _steps;
            private readonly HashSet<Form> _answered = new HashSet<Form>();
            /// <summary>
            /// A WinForms timer ticks on the thread that runs the message loop, including a modal
            /// dialog's nested loop. So Tick still runs while a dialog call is blocking the test
            /// body.
            /// </summary>
            private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();

            public Dialogs(Action<Form>[] steps)
            {
                _steps = new Queue<Action<Form>>(steps);
                Messages = new List<string>();
                _timer.Interval = 100;
                _timer.Tick += Tick;
                _timer.Start();
            }

            public List<string> Messages { get; private set; }

            /// <summary>
            /// True once every step has been given a dialog.
            /// </summary>
            public bool Done { get { return _steps.Count == 0; } }

            private void Tick(object sender, EventArgs e)
            {
                // The last matching form is taken as the newest one. _answered stops a dialog that
                // is still closing from being answered twice on a later tick.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !_answered.Contains(f));
                if (dialog == null)
                {
                    return;
                }
                _answered.Add(dialog);
                // A message box keeps its text in this private field; any other dialog is recorded
                // by its title.
                FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Messages.Add(text != null ? (string)text.GetValue(dialog) : dialog.Text);
                _steps.Dequeue()(dialog);
                // Stopping after the final step leaves any later dialogs to the test itself.
                if (_steps.Count == 0)
                {
                    _timer.Stop();
                }
            }
        }
    }
}
