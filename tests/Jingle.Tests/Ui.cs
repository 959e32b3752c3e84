using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NAudio.Wave;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the program's windows on the test's thread and drives them as a user would: clicks, menu
/// items, dialogs answered as they come up, and the message loop run while waiting.
/// </summary>
internal static class Ui
{
    public static MainForm Open()
    {
        // A test that runs work on other threads turns this on, as a debugger does: a control
        // touched from another thread then throws.
        Control.CheckForIllegalCrossThreadCalls = false;
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
        {
            open.Dispose();
        }
        DjController.GetPlaylistItems().Clear();
        answerer?.Dispose();
        answerer = null;
        answers.Clear();
        MainForm form = new MainForm();
        DjController.SetFadeOutOnStop(false);
        DjController.SetFadeInOnPlay(false);
        DjController.SetStopOthersOnPlay(false);
        form.Show();
        Pump();
        return form;
    }

    public static void Pump(int milliseconds = 50)
    {
        Stopwatch clock = Stopwatch.StartNew();
        do
        {
            Application.DoEvents();
            Thread.Sleep(5);
        }
        while (clock.ElapsedMilliseconds < milliseconds);
    }

    public static void WaitUntil(Func<bool> condition, int milliseconds = 5000)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.ElapsedMilliseconds < milliseconds, "timed out");
            Pump(10);
        }
    }

    public static TabControl Tabs(MainForm form)
    {
        return (TabControl)form.Controls.Find(StringTable.oh(-2068248497), true)[0];
    }

    public static List<SoundButton> Buttons(MainForm form, int tab = 0)
    {
        return ((JingleDeckPanel)Tabs(form).TabPages[tab].Controls[0]).GetButtons();
    }

    /// <summary>
    /// Gives the button a clip the way Paste Button does: its own settings with another path.
    /// </summary>
    public static SoundButton Assign(SoundButton button, string path, Action<JObject> change = null)
    {
        JObject settings = JObject.Parse(button.Serialize());
        settings["Path"] = path;
        settings["Title"] = Path.GetFileNameWithoutExtension(path);
        change?.Invoke(settings);
        button.LoadSettings(settings.ToString());
        return button;
    }

    public static void Click(SoundButton button)
    {
        button.LastMouseButton = MouseButtons.Left;
        button.PerformClick();
        Pump();
    }

    public static void MiddleClick(SoundButton button)
    {
        MouseEventArgs click = new MouseEventArgs(MouseButtons.Middle, 1, 5, 5, 0);
        Call(button, "OnMouseDown", click);
        Call(button, "OnMouseUp", click);
        Pump();
    }

    /// <summary>
    /// Clicks an item of the button's context menu, as a right click on the button and then on the
    /// item does.
    /// </summary>
    public static void Menu(SoundButton button, string text)
    {
        ContextMenuStrip menu = button.ContextMenuStrip;
        const int WM_CONTEXTMENU = 0x007B;
        Ui.Call(button, "WndProc", Message.Create(button.Handle, WM_CONTEXTMENU, button.Handle, new IntPtr(-1)));
        ToolStripMenuItem item = Items(menu.Items).First(i => i.Text == text);
        item.PerformClick();
        menu.Close();
        Pump();
    }

    public static IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items)
    {
        foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
        {
            yield return item;
            foreach (ToolStripMenuItem child in Items(item.DropDownItems))
            {
                yield return child;
            }
        }
    }

    public static void MainMenu(MainForm form, string text)
    {
        Items(form.MainMenuStrip.Items).First(i => i.Text == text).PerformClick();
        Pump();
    }

    private static readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();

    private static readonly HashSet<Form> answered = new HashSet<Form>();

    private static System.Windows.Forms.Timer answerer;

    /// <summary>
    /// Answers the next modal window to come up, from within its own message loop; answers given
    /// in a row go to the windows in the order they come up.
    /// </summary>
    public static void Answer(Action<Form> answer)
    {
        answers.Enqueue(answer);
        if (answerer == null)
        {
            answerer = new System.Windows.Forms.Timer { Interval = 50 };
            answerer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
                if (dialog != null && answers.Count > 0)
                {
                    answered.Add(dialog);
                    answers.Dequeue()(dialog);
                }
            };
            answerer.Start();
        }
    }

    public static void Answer(DialogResult result)
    {
        Answer(dialog => dialog.DialogResult = result);
    }

    public static bool Answered
    {
        get { return answers.Count == 0; }
    }

    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    public static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    /// <summary>
    /// Writes a 16-bit mono WAV file: silence, a tone, silence (seconds each).
    /// </summary>
    public static string Wav(string name, double before, double tone, double after)
    {
        string folder = Path.Combine(Path.GetTempPath(), "jingle-tests");
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, name);
        const int rate = 8000;
        using (WaveFileWriter writer = new WaveFileWriter(path, new WaveFormat(rate, 16, 1)))
        {
            int silent = (int)(before * rate);
            int loud = (int)(tone * rate);
            int total = silent + loud + (int)(after * rate);
            for (int i = 0; i < total; i++)
            {
                float sample = i >= silent && i < silent + loud ? (float)(0.5 * Math.Sin(2 * Math.PI * 440 * i / rate)) : 0f;
                writer.WriteSample(sample);
            }
        }
        return path;
    }
}
