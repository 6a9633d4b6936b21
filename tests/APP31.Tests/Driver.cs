/*
 * Drives APP31 from inside its own process. Main stores the command-line steps, starts a 100 ms
 * WinForms timer and invokes the app's non-public Program.Main, whose message loop then runs the
 * timer. Each Tick splits the current step into verb and arg and waits until Ready reports that
 * its precondition holds. It then advances and hands the step to Act through BeginInvoke on an
 * open form. Act finds controls by dotted path with Member, clicks, sets or raises events on them,
 * and writes one stdout line per observation for the test to parse. A step that waits more than 60
 * seconds ends the process with code 3.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace APP31.Tests
{
    /// <summary>
    /// Runs APP31's Program.Main in this (child) process and plays the steps given on the command line
    /// as a user would, from a timer on the UI thread, printing what it sees.
    /// </summary>
    public static class Driver
    {
        /// <summary>
        /// steps and step are the script and the index of the next step; no step is ever revisited.
        /// </summary>
        private static string[] steps;
        private static int step;
        /// <summary>
        /// The time the previous step was dispatched; it drives both the sleep verb and the 60
        /// second timeout.
        /// </summary>
        private static DateTime stepStart = DateTime.Now;
        /// <summary>
        /// The private form type MessageBox shows; FindForm excludes it and the msg verb targets
        /// it.
        /// </summary>
        private static readonly Type msgBoxType = typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm");
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static int Main(string[] args)
        {
            steps = args;
            // A WinForms timer, so Tick runs on the UI thread once the app's message loop starts
            // inside the Invoke below.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate { Tick(); };
            timer.Start();
            // Program.Main is static and non-public and takes no arguments; Invoke returns only
            // when the app's message loop ends.
            typeof(APP31.CommonFunc).Assembly.GetType("APP31.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            // Reached only when the app exits by itself; the exit step ends the process before
            // this line.
            Out("main returned");
            return 0;
        }

        private static void Out(string line)
        {
            Console.WriteLine(line);
            // Flushes after every line so the reading process sees each observation as soon as it
            // happens.
            Console.Out.Flush();
        }

        private static Form[] Forms()
        {
            // Copies the form collection into an array so callers can enumerate it while forms
            // open or close.
            return Application.OpenForms.Cast<Form>().ToArray();
        }

        // forms seen open: a hidden form leaves Application.OpenForms under Mono
        private static readonly Dictionary<string, Form> seen = new Dictionary<string, Form>();

        /// <summary>
        /// With visible true, only a shown form with that Name qualifies. With false, hidden forms
        /// also qualify, and if none is open the last form seen under that name is returned unless
        /// it has been disposed. Every hit refreshes seen.
        /// </summary>
        private static Form FindForm(string name, bool visible = true)
        {
            Form form = Forms().FirstOrDefault(f => f.Name == name && (f.Visible || !visible) && f.GetType() != msgBoxType);
            if (form != null) seen[name] = form;
            else if (!visible && seen.ContainsKey(name) && !seen[name].IsDisposed) form = seen[name];
            return form;
        }

        /// <summary>
        /// Resolves paths such as PrinterTest.comboBox1. The first part names a form, hidden or
        /// not. Each later part is looked up first as a field of any visibility on the object's
        /// type or its bases, and otherwise as a descendant control by Name. The result is null
        /// once a part is not found.
        /// </summary>
        private static object Member(string path)
        {
            string[] p = path.Split('.');
            object o = FindForm(p[0], false);
            for (int i = 1; i < p.Length && o != null; i++)
            {
                FieldInfo f = null;
                for (Type t = o.GetType(); t != null && f == null; t = t.BaseType) f = t.GetField(p[i], All);
                o = f != null ? f.GetValue(o) : ((Control)o).Controls.Find(p[i], true).FirstOrDefault();
            }
            return o;
        }

        /// <summary>
        /// Calls a protected handler such as OnClick by name. The parameter type must equal the
        /// runtime type of the event args, so a KeyEventArgs finds OnKeyDown(KeyEventArgs). The
        /// search climbs from the target's type through its bases; when nothing matches, it throws
        /// MissingMethodException.
        /// </summary>
        private static void Raise(object target, string method, EventArgs e)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, All, null, new[] { e.GetType() }, null);
                if (m != null) { m.Invoke(target, new object[] { e }); return; }
            }
            throw new MissingMethodException(method);
        }

        private static Control Child(Control parent, string prefix)
        {
            // Returns the first direct child whose Text starts with the prefix; First throws if
            // there is none.
            return parent.Controls.Cast<Control>().First(c => c.Text.StartsWith(prefix));
        }

        private static bool Ready(string verb, string arg)
        {
            switch (verb)
            {
                case "form": return FindForm(arg) != null;
                case "msg": return Forms().Any(f => f.GetType() == msgBoxType);
                // Measured from stepStart, so sleep:3000 waits three seconds after the previous
                // step was dispatched.
                case "sleep": return (DateTime.Now - stepStart).TotalMilliseconds >= int.Parse(arg);
                case "waittext":
                    object c = Member(arg.Split('=')[0]);
                    // Waits while the control is missing; the expected text is everything after
                    // the first '='.
                    return c != null && ((Control)c).Text.Contains(arg.Substring(arg.IndexOf('=') + 1));
                case "waitfile":
                    string file = arg.Split('=')[0];
                    return File.Exists(file) && File.ReadAllText(file).Contains(arg.Substring(arg.IndexOf('=') + 1));
                case "exit": case "stdin": return true;
                // Any other verb only needs the form named before the first dot, even a hidden
                // one.
                default: return FindForm(arg.Split('.')[0], false) != null;
            }
        }

        private static void Tick()
        {
            // Once every step has run, ticks do nothing until the app exits.
            if (step >= steps.Length) return;
            // The time since the previous dispatch is how long the current step has been waiting;
            // code 3 marks a timeout.
            if ((DateTime.Now - stepStart).TotalSeconds > 60)
            {
                Out("timeout at " + steps[step]);
                Environment.Exit(3);
            }
            string s = steps[step];
            // The verb is the text before the first colon and the arg is the rest, so msg:OK gives
            // msg and OK, and exit gives exit and an empty arg.
            string verb = s.Substring(0, s.IndexOf(':') < 0 ? s.Length : s.IndexOf(':'));
            string arg = s.Length > verb.Length ? s.Substring(verb.Length + 1) : "";
            if (!Ready(verb, arg)) return;
            // The step advances before dispatch so that later ticks do not repeat it while the
            // queued Act is still pending.
            step++;
            stepStart = DateTime.Now;
            // act from the message loop, not from the tick: a modal dialog opened by the action must not stop the timer
            Form any = Forms().FirstOrDefault(f => f.IsHandleCreated);
            // Before any form has a handle, BeginInvoke has no target, so the step runs directly
            // on the tick.
            if (any == null) Act(verb, arg);
            else any.BeginInvoke((MethodInvoker)delegate { Act(verb, arg); });
        }

        private static void Act(string verb, string arg)
        {
            string path = arg.Split('=')[0];
            // The value follows the first '=' or is null without one, so comboBox1=1@T1 gives the
            // path comboBox1 and the value 1@T1.
            string value = arg.IndexOf('=') < 0 ? null : arg.Substring(arg.IndexOf('=') + 1);
            switch (verb)
            {
                case "form":
                    Out("form " + arg + "|" + FindForm(arg).Text);
                    break;
                case "msg":
                    Form box = Forms().First(f => f.GetType() == msgBoxType);
                    // The text comes from MessageBox's private msgbox_text field, with CRLF turned
                    // into '/' to keep one line. Setting DialogResult to the arg, such as OK or
                    // Yes, closes the modal box.
                    Out("msg " + box.Text + "|" + ((string)msgBoxType.GetField("msgbox_text", All).GetValue(box)).Replace("\r\n", "/"));
                    box.DialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), arg);
                    break;
                case "click":
                    object o = Member(path);
                    // Tool strip items and buttons go through PerformClick; any other control gets
                    // OnClick raised.
                    if (o is ToolStripItem) ((ToolStripItem)o).PerformClick();
                    else if (o is Button) ((Button)o).PerformClick();
                    else Raise(o, "OnClick", EventArgs.Empty);
                    break;
                case "set":
                    object c = Member(path);
                    // The checks run in order: an int Value property first, then a CheckBox, then
                    // a DropDownList combo, then plain Text. A combo selects the first item whose
                    // display text starts with the value, so [4] selects an item beginning with
                    // [4]; when no item matches, FindIndex gives -1 and the selection is cleared.
                    PropertyInfo intValue = c.GetType().GetProperty("Value", typeof(int));
                    if (intValue != null) intValue.SetValue(c, int.Parse(value), null);
                    else if (c is CheckBox) ((CheckBox)c).Checked = bool.Parse(value);
                    else if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDownList)
                        ((ComboBox)c).SelectedIndex = ((ComboBox)c).Items.Cast<object>().ToList().FindIndex(i => ((ComboBox)c).GetItemText(i).StartsWith(value));
                    else ((Control)c).Text = value;
                    break;
                case "key":
                    Keys key = (Keys)Enum.Parse(typeof(Keys), value);
                    // KeyDown and KeyUp are both raised with the Keys member named by the value,
                    // for example Enter.
                    Raise(Member(path), "OnKeyDown", new KeyEventArgs(key));
                    Raise(Member(path), "OnKeyUp", new KeyEventArgs(key));
                    break;
                case "leave":
                    Raise(Member(path), "OnLeave", EventArgs.Empty);
                    break;
                case "text":
                    Out("text " + path + "|" + ((Control)Member(path)).Text);
                    break;
                case "labels":
                    foreach (Control l in ((Control)Member(path)).Controls) Out("label " + l.Text);
                    break;
                case "rows":
                    DataGridView grid = (DataGridView)Member(path);
                    Out("rows " + path + "|" + grid.Rows.Count);
                    foreach (DataGridViewRow r in grid.Rows)
                        Out("row " + string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(x => Convert.ToString(x.Value))));
                    break;
                case "items":
                    object list = Member(path);
                    IEnumerable<object> items = list is ListBox ? ((ListBox)list).Items.Cast<object>() : ((ComboBox)list).Items.Cast<object>();
                    foreach (object i in items) Out("item " + i);
                    break;
                case "hover":
                    // The hovered control is the child whose text starts with the value; the tip
                    // is read from the form's toolTip1 field.
                    Control target = Child((Control)Member(path), value);
                    Raise(target, "OnMouseEnter", EventArgs.Empty);
                    Out("tip " + ((ToolTip)Member(path.Split('.')[0] + ".toolTip1")).GetToolTip(target).Replace("\r\n", "/"));
                    break;
                case "dblclick":
                    // A left double click with click count 2 at (1,1).
                    Raise(Child((Control)Member(path), value), "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0));
                    break;
                case "celldblclick":
                    // Raises the grid's cell double click for column 0 and the row given by the
                    // value.
                    Raise(Member(path), "OnCellDoubleClick", new DataGridViewCellEventArgs(0, int.Parse(value)));
                    break;
                case "cellset":
                    // The value has the form row,column,text; the cell becomes current before its
                    // value is set.
                    string[] rcv = value.Split(',');
                    DataGridViewCell cell = ((DataGridView)Member(path)).Rows[int.Parse(rcv[0])].Cells[int.Parse(rcv[1])];
                    cell.DataGridView.CurrentCell = cell;
                    cell.Value = rcv[2];
                    break;
                case "visible":
                    Out("visible " + arg + "|" + ((Control)Member(arg)).Visible);
                    break;
                case "close":
                    FindForm(arg).Close();
                    break;
                case "stdin":
                    // Blocks the UI thread until the test writes a line, which freezes the app so
                    // the test can change data or read files at this point.
                    Out("ready");
                    Console.In.ReadLine();
                    break;
                case "exit":
                    // Reports a message box that is still open, then ends with code 0 without
                    // closing any forms.
                    if (Forms().Any(f => f.GetType() == msgBoxType)) Out("msg open");
                    Out("exit");
                    Environment.Exit(0);
                    break;
            }
        }
    }
}
