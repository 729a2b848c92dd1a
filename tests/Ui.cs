using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the programs' forms in this process: clicks their private buttons and answers the modal
// dialogs that they open (message boxes, file dialogs), recording each dialog's text.
static class Ui
{
    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    // Runs act; each window that opens meanwhile has its text recorded (a message box's text is its
    // message) and is shown to answer; a dialog that answer leaves open is closed.
    public static List<string> Run(Action act, Func<Form, bool> answer = null)
    {
        List<string> seen = new List<string>();
        HashSet<Form> known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        Timer timer = new Timer();
        timer.Interval = 150;
        timer.Tick += delegate
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (known.Contains(f) || !f.Visible)
                    continue;
                known.Add(f);
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                seen.Add(text != null ? (string)text.GetValue(f) : f.Text);
                if ((answer == null || !answer(f)) && f.Modal)
                    f.Close();
            }
        };
        timer.Start();
        try { act(); }
        finally { timer.Stop(); timer.Dispose(); }
        return seen;
    }

    static IEnumerable<Control> All(Control parent)
    {
        foreach (Control c in parent.Controls)
        {
            yield return c;
            foreach (Control inner in All(c))
                yield return inner;
        }
    }

    // Answers Mono's open or save file dialog with path.
    public static Func<Form, bool> FileName(string path)
    {
        return f =>
        {
            ComboBox name = All(f).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            Button accept = All(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open");
            if (name == null || accept == null)
                return false;
            name.Text = path;
            accept.PerformClick();
            return true;
        };
    }

    public static void Click(object form, string button)
    {
        Field<Button>(form, button).PerformClick();
    }

    // Runs a program's Main with args; check sees its first window, then that window is closed.
    public static void Start(Type program, string[] args, Action<Form> check)
    {
        Exception failure = null;
        MethodInfo main = program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
        Run(() => main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { args }),
            f =>
            {
                try { check(f); } catch (Exception e) { failure = e; }
                if (!f.IsDisposed)
                    f.Close();
                return true;
            });
        if (failure != null)
            throw failure;
    }
}
