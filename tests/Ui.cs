using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives windows as a user would: calls their own handlers and answers the dialogs they open, in order.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// The texts of the message boxes answered so far
        /// </summary>
        public static readonly List<string> Messages = new List<string>();

        public static void Call(object target, string method, params object[] args)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (info == null) continue;
                info.Invoke(target, args.Length == 0 ? new object[] { null, EventArgs.Empty } : args);
                return;
            }
            throw new MissingMethodException(method);
        }

        public static T Field<T>(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return (T)field.GetValue(target);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// Answers a dialog by closing it with a result
        /// </summary>
        public static Action<Form> Answer(DialogResult result)
        {
            return f => f.BeginInvoke(new Action(() => f.DialogResult = result));
        }

        /// <summary>
        /// Answers a dialog by clicking its button of that text
        /// </summary>
        public static Action<Form> Click(string text)
        {
            return f => f.BeginInvoke(new Action(() => f.Controls.OfType<Button>().Single(b => b.Text == text).PerformClick()));
        }

        /// <summary>
        /// Runs the action; each modal dialog it opens goes to the next answer. Fails if a dialog is left unanswered
        /// or an answer is left over once the action is done and the dialogs are closed.
        /// </summary>
        public static void Answering(Action action, params Action<Form>[] answers)
        {
            var queue = new Queue<Action<Form>>(answers);
            var seen = new HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            string error = null;
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Modal || !form.Visible || !seen.Add(form)) continue;
                    if (form.GetType().Name == "MessageBoxForm")
                        Messages.Add(Field<string>(form, "msgbox_text"));
                    if (queue.Count == 0) { error = "unanswered dialog " + form.Text; form.DialogResult = DialogResult.Cancel; continue; }
                    queue.Dequeue()(form);
                }
            };
            timer.Start();
            try
            {
                action();
                Pump(() => queue.Count == 0 && !Application.OpenForms.Cast<Form>().Any(f => f.Modal && f.Visible));
            }
            finally
            {
                timer.Dispose();
                // dialogs left undisposed would be finalized at the end, where Mono cannot lay them out
                foreach (Form form in seen.Where(f => !f.IsDisposed && !f.InvokeRequired))
                    form.Dispose();
            }
            Assert.Null(error);
            Assert.Empty(queue);
        }

        /// <summary>
        /// Answering, for an action that waits for work of other threads, which open the dialogs
        /// </summary>
        public static void AnsweringInBackground(Action action, params Action<Form>[] answers)
        {
            Answering(() =>
            {
                var task = System.Threading.Tasks.Task.Run(action);
                Pump(() => task.IsCompleted);
                task.Wait();
            }, answers);
        }

        /// <summary>
        /// Handles the window messages until the condition holds (a minute at the most)
        /// </summary>
        public static void Pump(Func<bool> until)
        {
            var end = DateTime.Now.AddSeconds(60);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (until()) return;
                Thread.Sleep(10);
            }
            Assert.True(until(), "timed out");
        }
    }
}
