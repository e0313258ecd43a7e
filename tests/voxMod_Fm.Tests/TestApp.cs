using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using voxMod_Fm;

// The stand-in BASS, the working directory and the environment are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace voxMod_Fm.Tests
{
    /// <summary>
    /// Starts MainForm as Program does, in a working directory of its own whose mic.wav holds
    /// 0.4 s of four tones, a tenth as loud in the first 0.1 s, and uses it through its controls.
    /// </summary>
    internal sealed class TestApp : IDisposable
    {
        public const int Rate = 44100;
        public static readonly double[] Tones = { 200, 1000, 2500, 5000 };
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "voxMod-" + Guid.NewGuid().ToString("N"));
        public readonly float[] Mic;
        public readonly List<string> Messages = new();
        public MainForm Form = null!;
        private readonly string previousFolder = Environment.CurrentDirectory;

        // Program's startup settings, applied once before any form, as Main does. They open the
        // display first and keep it, so Xvfb never resets as its last client leaves while the
        // first form connects, which failed every test with "Could not open display".
        static TestApp() =>
            typeof(MainForm).Assembly.GetType("voxMod_Fm.ApplicationConfiguration")!.GetMethod("Initialize")!.Invoke(null, null);

        public TestApp()
        {
            Directory.CreateDirectory(Folder);
            Environment.CurrentDirectory = Folder;
            Environment.SetEnvironmentVariable("VOXMOD_MIC", Path.Combine(Folder, "mic.wav"));
            Environment.SetEnvironmentVariable("VOXMOD_SPEAKER", Path.Combine(Folder, "speaker.wav"));
            Mic = Enumerable.Range(0, Rate * 4 / 10)
                .Select(i => (short)(32768 * Tones.Sum(f => (i < Rate / 10 ? 0.015 : 0.15) * Math.Sin(2 * Math.PI * f * i / Rate))) / 32768f)
                .ToArray();
            using (var mic = new BinaryWriter(File.Create("mic.wav")))
            {
                mic.Write("RIFF".ToCharArray());
                mic.Write(36 + Mic.Length * 2);
                mic.Write("WAVEfmt ".ToCharArray());
                mic.Write(16);
                mic.Write((short)1);
                mic.Write((short)1);
                mic.Write(Rate);
                mic.Write(Rate * 2);
                mic.Write((short)2);
                mic.Write((short)16);
                mic.Write("data".ToCharArray());
                mic.Write(Mic.Length * 2);
                foreach (var sample in Mic)
                    mic.Write((short)(sample * 32768));
            }
            Start();
        }

        public void Start()
        {
            Form = new MainForm();
            Form.Show();
            Pump(100);
        }

        public T Get<T>(string name) where T : Control => (T)Form.Controls.Find(name, true).Single();

        /// <summary>
        /// A dialog that the click opens is handed to dialog, then closed; a message box's text
        /// goes to Messages.
        /// </summary>
        public void Click(string name, Action<Form>? dialog = null)
        {
            using var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var open = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form != Form && form.Visible);
                if (open == null)
                    return;
                timer.Stop();
                var text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Messages.Add(text?.GetValue(open) as string ?? open.Text);
                dialog?.Invoke(open);
                open.Close();
            };
            timer.Start();
            var control = Get<Control>(name);
            if (control is IButtonControl button)
                button.PerformClick();
            else
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(control, new object[] { EventArgs.Empty });
            Pump(100);
        }

        public static void Pump(int milliseconds)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Records one second with the effect, through START and STOP, and gives the left channel
        /// of speaker.wav.
        /// </summary>
        public float[] Record(string effect, Action<Form>? equalizer = null)
        {
            Get<ComboBox>("cmbVoiceEffects").SelectedItem = effect;
            Click("btnStartRecording");
            if (equalizer != null)
                Click("btnEqualizer", equalizer);
            Pump(1000);
            Click("btnStopRecording");
            return Speaker();
        }

        public float[] Speaker()
        {
            var bytes = File.ReadAllBytes("speaker.wav");
            return Enumerable.Range(0, (bytes.Length - 46) / 8).Select(i => BitConverter.ToSingle(bytes, 46 + i * 8)).ToArray();
        }

        /// <summary>
        /// The amplitude of one frequency between two times in seconds (Goertzel).
        /// </summary>
        public static double Level(float[] samples, double freq, double from = 0.15, double to = 0.35)
        {
            double coefficient = 2 * Math.Cos(2 * Math.PI * freq / Rate), previous = 0, before = 0;
            int start = (int)(from * Rate), end = Math.Min(samples.Length, (int)(to * Rate));
            for (int i = start; i < end; i++)
            {
                var current = samples[i] + coefficient * previous - before;
                before = previous;
                previous = current;
            }
            return 2 * Math.Sqrt(previous * previous + before * before - coefficient * previous * before) / (end - start);
        }

        public static double Rms(float[] samples, double from, double to) =>
            Math.Sqrt(samples.Skip((int)(from * Rate)).Take((int)((to - from) * Rate)).Average(x => (double)x * x));

        public void Dispose()
        {
            if (!Form.IsDisposed)
                Form.Close();
            Form.Dispose();
            Environment.CurrentDirectory = previousFolder;
            Directory.Delete(Folder, true);
        }
    }
}
