/*
 * Routes live microphone audio through BASS into a playback stream and applies a selectable voice
 * effect to it, inside a borderless window that can be dragged and that remembers its position and
 * size. The constructor builds the controls, restores the saved layout, initializes BASS and fills
 * the device and effect lists. StartRecording opens the chosen input and output devices, creates a
 * push stream, starts capture and applies the selected effect. RecordProc then copies each
 * captured buffer into that push stream. StopRecording and CleanupBASS release the channels, and
 * the channel handles and isRecording are the state these methods share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;
using Un4seen.Bass;

namespace voxMod_Fm
{
    /// <summary>
    /// Formulaire principal sans bordure, avec sauvegarde de la position.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Window geometry in the shape written to and read from the JSON file at configPath.
        /// </summary>
        public class FormConfig
        {
            public int Width { get; set; }
            public int Height { get; set; }
            public int X { get; set; }
            public int Y { get; set; }
        }

        /// <summary>
        /// Relative path, so it resolves against the process's current working directory.
        /// </summary>
        private readonly string configPath = "frm_config.json";
        /// <summary>
        /// Handle from BASS_RecordStart; 0 means no capture is active.
        /// </summary>
        private int inputChannel;
        /// <summary>
        /// Push stream that receives captured data and plays it; 0 means none, and RecordProc
        /// checks this before pushing.
        /// </summary>
        private int outputChannel;
        /// <summary>
        /// FX handle currently attached to outputChannel; ApplyEffect removes it before attaching a
        /// new one.
        /// </summary>
        private int currentEffectHandle;
        private Dictionary<string, VoiceEffect> voiceEffects = new();
        private VoiceEffect? selectedEffect;
        private bool isRecording;
        /// <summary>
        /// Device numbers parsed from the combo item text; they keep their previous value when no
        /// item is selected.
        /// </summary>
        private int inputDevice;
        private int outputDevice;
        /// <summary>
        /// Kept in a field so the delegate passed to native BASS stays referenced for as long as
        /// recording may call it.
        /// </summary>
        private readonly RECORDPROC recordProc;
        /// <summary>
        /// Cursor position in client coordinates at the moment the left button went down.
        /// </summary>
        private Point _dragStart;
        private readonly EqualizerManager equalizerManager;

        public MainForm()
        {
            BassNet.Registration("registered.user@mail.example", "YOUR-BASS-REGISTRATION-KEY");
            this.MouseDown += Form_MouseDown;
            this.MouseMove += Form_MouseMove;
            this.recordProc = RecordProc;
            // The designer's AutoScaleDimensions were measured with Segoe UI 9, the default font
            // since .NET Core 3.0; with net48's smaller default the form shrinks and the buttons'
            // text no longer fits.
            this.Font = new Font("Segoe UI", 9F);
            // Controls must exist before LoadFormConfig resizes the form and before InitializeBASS
            // fills the combos and status label.
            InitializeComponent();
            LoadFormConfig();
            equalizerManager = new();

            // Runs after the controls exist because it fills the device lists and writes to
            // lblStatus.
            InitializeBASS();
            InitializeVoiceEffects();
            EffectConfig.Load();
        }

        private void InitializeBASS()
        {
            try
            {
                // 10 ms update period and 100 ms playback buffer keep the delay between microphone
                // and output short; float DSP lets effects process samples as floats.
                Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_UPDATEPERIOD, 10);
                Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_BUFFER, 100);
                Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_FLOATDSP, true);

                // Device -1 is the default output. An "already initialized" result is accepted, so
                // calling this again is harmless.
                if (!Bass.BASS_Init(-1, 44100, BASSInit.BASS_DEVICE_DEFAULT, IntPtr.Zero))
                {
                    if (Bass.BASS_ErrorGetCode() != BASSError.BASS_ERROR_ALREADY)
                        throw new Exception($"BASS initialization error: {Bass.BASS_ErrorGetCode()}");
                }

                // A zero version means the BASS_FX add-on could not be used, and the effects are
                // treated as unavailable.
                if (Un4seen.Bass.AddOn.Fx.BassFx.BASS_FX_GetVersion() == 0)
                    throw new Exception("BASS_FX not available");

                RefreshAudioDevices();
                UpdateStatus("✅ BASS Initialized - Ready to use");
            }
            catch (Exception ex)
            {
                MessageBox.Show($"BASS initialization error: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                UpdateStatus("❌ BASS initialization error");
            }
        }

        /// <summary>
        /// Items are written as "index: name" so StartRecording can recover the BASS device number.
        /// Disabled devices are skipped, so a combo position can differ from the device number:
        /// with device 1 disabled, combo item 1 is "2: ...".
        /// </summary>
        private void RefreshAudioDevices()
        {
            cmbInputDevices.Items.Clear();
            cmbOutputDevices.Items.Clear();

            int inputDevices = Bass.BASS_RecordGetDeviceCount();
            for (int i = 0; i < inputDevices; i++)
            {
                var info = Bass.BASS_RecordGetDeviceInfo(i);
                if (info.IsEnabled)
                    cmbInputDevices.Items.Add($"{i}: {info.name}");
            }

            // Output device 0 is BASS's no-sound device, so output devices start at 1.
            int outputDevices = Bass.BASS_GetDeviceCount();
            for (int i = 1; i < outputDevices; i++)
            {
                var info = Bass.BASS_GetDeviceInfo(i);
                if (info.IsEnabled)
                    cmbOutputDevices.Items.Add($"{i}: {info.name}");
            }
            // Picks the first listed device; with no enabled devices the combo stays empty and
            // unselected.
            if (cmbInputDevices.Items.Count > 0) cmbInputDevices.SelectedIndex = 0;
            if (cmbOutputDevices.Items.Count > 0) cmbOutputDevices.SelectedIndex = 0;
        }

        /// <summary>
        /// Maps display names to effect objects; the combo shows the keys, and the selection
        /// handler looks the chosen key up again.
        /// </summary>
        private void InitializeVoiceEffects()
        {
            voiceEffects = new Dictionary<string, VoiceEffect>
            {
                { "Normal", new NormalVoiceEffect() },
                { "Robot", new RobotVoiceEffect() },
                { "Alien", new AlienVoiceEffect() },
                { "Deep Voice", new DeepVoiceEffect() },
                { "High-pitched", new HighVoiceEffect() },
                { "Echo", new EchoVoiceEffect() },
                { "Reverberation", new ReverbEffect() },
                { "Chorus", new ChorusEffect() },
                { "Distorsion", new DistortionEffect() },
                { "Radio", new RadioEffect() },
                { "Phone", new TelephoneEffect() },
                { "Stadium", new StadiumEffect() },
                { "Harmoniseur", new HarmonizerEffect() },
                { "Vocodeur", new VocoderEffect() },
                { "Tremolo", new TremoloEffect() },
                { "Flanger", new FlangerEffect() },
                { "Phaser", new PhaserEffect() },
                { "Auto-Tune", new AutoTuneEffect() },
                { "Démon", new DemonEffect() },
                { "Baby", new BabyEffect() },
                { "Giant", new GiantEffect() },
                { "Compresseur", new CompressorEffect() },
                { "Pitch Shift", new PitchShiftEffect() },
                { "Low Pass", new LowPassEffect() },
                { "High Pass", new HighPassEffect() },
                { "Delay", new DelayEffect() },
                { "Parametric EQ", new ParametricEQEffect() }
            };

            cmbVoiceEffects.Items.Clear();
            foreach (var effect in voiceEffects.Keys)
                cmbVoiceEffects.Items.Add(effect);

            // Setting the index raises SelectedIndexChanged, which already looks up the first key;
            // the next line then sets "Normal" directly.
            cmbVoiceEffects.SelectedIndex = 0;
            selectedEffect = voiceEffects["Normal"];
        }

        private void MainForm_Load(object? sender, EventArgs e)
        {
            UpdateStatus("🎵 Select a voice effect");
        }
        /// <summary>
        /// Together with Form_MouseMove this drags the borderless window. Only presses on the
        /// form's own surface reach here, not presses on child controls.
        /// </summary>
        private void Form_MouseDown(object? sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _dragStart = e.Location;
            }
        }
        private void Form_MouseMove(object? sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Moves the form by the cursor's offset from the press point. Pressing at (50,20)
                // and moving to (60,25) shifts the form by (10,5), which brings the cursor back to
                // (50,20) in client coordinates.
                this.Left += e.X - _dragStart.X;
                this.Top += e.Y - _dragStart.Y;
            }
        }
        /// <summary>
        /// Saves geometry before BASS is released, so the layout is kept even if cleanup fails.
        /// </summary>
        private void MainForm_Closing(object? sender, FormClosingEventArgs e)
        {
            SaveFormConfig();
            CleanupBASS();
        }

        private void AppMinimize_Click(object? sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        private void AppClose_Click(object? sender, EventArgs e)
        {
            this.Close();
        }

        // --- CONFIGURATION ---
        private readonly static JsonSerializerOptions _jsonOptions = new JsonSerializerOptions
        {
            WriteIndented = true
        };

        /// <summary>
        /// A missing file, invalid JSON or a read error leaves the designer's position and size as
        /// they are. The saved layout is applied only when its top-left corner lies in some
        /// screen's working area, so a window is not restored onto a monitor that is no longer
        /// there.
        /// </summary>
        private void LoadFormConfig()
        {
            if (!File.Exists(configPath)) return;
            try
            {
                var json = File.ReadAllText(configPath);
                var config = JsonSerializer.Deserialize<FormConfig>(json);
                if (config != null && Screen.AllScreens.Any(s => s.WorkingArea.Contains(config.X, config.Y)))
                {
                    Location = new Point(config.X, config.Y);
                    Size = new Size(config.Width, config.Height);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Errors are reported to the user but do not stop the form from closing.
        /// </summary>
        private void SaveFormConfig()
        {
            try
            {
                var config = new FormConfig
                {
                    Width = Width,
                    Height = Height,
                    X = Location.X,
                    Y = Location.Y
                };
                var json = JsonSerializer.Serialize(config, _jsonOptions);
                File.WriteAllText(configPath, json);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Configuration save error: {ex.Message}");
            }
        }

        /// <summary>
        /// Stops recording first so the UI and isRecording are reset, then frees any remaining
        /// channels and both the recording and output sides of BASS. After this, BASS must be
        /// initialized again before any further playback.
        /// </summary>
        private void CleanupBASS()
        {
            try
            {
                StopRecording();

                if (inputChannel != 0)
                {
                    Bass.BASS_ChannelStop(inputChannel);
                    Bass.BASS_StreamFree(inputChannel);
                    inputChannel = 0;
                }
                if (outputChannel != 0)
                {
                    Bass.BASS_ChannelStop(outputChannel);
                    Bass.BASS_StreamFree(outputChannel);
                    outputChannel = 0;
                }

                Bass.BASS_RecordFree();
                Bass.BASS_Free();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"BASS cleaning error: {ex.Message}");
            }
        }

        private void BtnStartRecording_Click(object? sender, EventArgs e)
        {
            StartRecording();
        }

        /// <summary>
        /// Any running session is stopped first, so pressing Start twice starts the session again
        /// instead of opening a second one.
        /// </summary>
        private void StartRecording()
        {
            try
            {
                if (isRecording)
                    StopRecording();

                if (cmbInputDevices.SelectedItem != null)
                {
                    var inputText = cmbInputDevices.SelectedItem.ToString();
                    if (!string.IsNullOrEmpty(inputText))
                    {
                        // Takes the number before the first colon, e.g. "3: Microphone" gives
                        // device 3. If it does not parse, -1 selects BASS's default device.
                        var parts = inputText.Split(':');
                        if (parts.Length > 0 && int.TryParse(parts[0], out int deviceIndex))
                        {
                            inputDevice = deviceIndex;
                        }
                        else
                        {
                            inputDevice = -1;
                        }
                    }
                }
                if (cmbOutputDevices.SelectedItem != null)
                {
                    var outputText = cmbOutputDevices.SelectedItem.ToString();
                    if (!string.IsNullOrEmpty(outputText))
                    {
                        var parts = outputText.Split(':');
                        if (parts.Length > 0 && int.TryParse(parts[0], out int deviceIndex))
                        {
                            outputDevice = deviceIndex;
                        }
                        else
                        {
                            outputDevice = -1;
                        }
                    }
                }

                // An "already initialized" result is accepted, so restarting on the same device
                // does not fail.
                if (!Bass.BASS_RecordInit(inputDevice))
                {
                    if (Bass.BASS_ErrorGetCode() != BASSError.BASS_ERROR_ALREADY)
                        throw new Exception($"Recording initialization error: {Bass.BASS_ErrorGetCode()}");
                }

                if (!Bass.BASS_Init(outputDevice, 44100, BASSInit.BASS_DEVICE_DEFAULT, IntPtr.Zero))
                {
                    if (Bass.BASS_ErrorGetCode() != BASSError.BASS_ERROR_ALREADY)
                        throw new Exception($"Initialization error exit: {Bass.BASS_ErrorGetCode()}");
                }

                // Stereo float stream at 44100 Hz, the same format the recording below uses, so
                // captured bytes can be pushed into it unchanged. It is created before recording
                // starts so that RecordProc has a target from its first buffer.
                outputChannel = Bass.BASS_StreamCreatePush(44100, 2, BASSFlag.BASS_SAMPLE_FLOAT, IntPtr.Zero);
                if (outputChannel == 0)
                    throw new Exception($"Error creating output stream: {Bass.BASS_ErrorGetCode()}");

                inputChannel = Bass.BASS_RecordStart(44100, 2, BASSFlag.BASS_SAMPLE_FLOAT, recordProc, IntPtr.Zero);
                if (inputChannel == 0)
                    throw new Exception($"Recording start error: {Bass.BASS_ErrorGetCode()}");

                // The effect is attached before playback begins. Without a selected effect the
                // audio still plays, unprocessed.
                if (selectedEffect != null)
                {
                    ApplyEffect(selectedEffect);
                }
                else
                {
                    UpdateStatus("❌ No valid effect to apply");
                }

                // The stream is started only after the effect has been attached.
                if (!Bass.BASS_ChannelPlay(outputChannel, false))
                    throw new Exception($"Error starting reading: {Bass.BASS_ErrorGetCode()}");

                isRecording = true;
                UpdateRecordingUI(true);
                if (cmbVoiceEffects.SelectedItem != null)
                {
                    UpdateStatus($"🎤 IN PROGRESS - Effect: {cmbVoiceEffects.SelectedItem}");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Startup error: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                UpdateStatus("❌ Startup error");
                // A failure at any step releases whatever was already opened, including BASS
                // itself.
                CleanupBASS();
            }
        }

        /// <summary>
        /// Called by BASS with each block of captured audio, apart from the UI thread. length is in
        /// bytes; with stereo 32-bit float a frame is 8 bytes, so 3528 bytes are 441 frames, or 10
        /// ms at 44100 Hz. Returning true keeps recording going, and false stops it.
        /// </summary>
        private bool RecordProc(int handle, IntPtr buffer, int length, IntPtr user)
        {
            try
            {
                if (length > 0 && buffer != IntPtr.Zero && outputChannel != 0)
                {
                    Bass.BASS_StreamPutData(outputChannel, buffer, length);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Detaches the previous FX from outputChannel first, so effects do not stack up. The
        /// effect object then writes its new handle into currentEffectHandle through the ref
        /// parameter, ready for the next swap.
        /// </summary>
        private void ApplyEffect(VoiceEffect effect)
        {
            try
            {
                selectedEffect = effect;

                if (currentEffectHandle != 0)
                {
                    Bass.BASS_ChannelRemoveFX(outputChannel, currentEffectHandle);
                    currentEffectHandle = 0;
                }

                effect.ApplyEffect(outputChannel, ref currentEffectHandle);

                UpdateStatus($"🎛️ Effect applied: {effect.Name}");
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Application error effect: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtnStopRecording_Click(object? sender, EventArgs e)
        {
            StopRecording();
        }

        /// <summary>
        /// Does nothing unless a session is active. The input channel is stopped without being
        /// passed to BASS_StreamFree, while the output stream is both stopped and freed.
        /// </summary>
        private void StopRecording()
        {
            try
            {
                if (isRecording)
                {
                    if (inputChannel != 0)
                    {
                        Bass.BASS_ChannelStop(inputChannel);
                        inputChannel = 0;
                    }
                    if (outputChannel != 0)
                    {
                        Bass.BASS_ChannelStop(outputChannel);
                        Bass.BASS_StreamFree(outputChannel);
                        outputChannel = 0;
                    }

                    isRecording = false;
                    UpdateRecordingUI(false);
                    UpdateStatus("⏹️ Stop - Loan");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Stop error: {ex.Message}");
            }
        }

        /// <summary>
        /// Invoke runs the update on the UI thread when it is called from another thread. Device
        /// and effect combos are locked while recording, so their selection cannot change under an
        /// open session.
        /// </summary>
        private void UpdateRecordingUI(bool recording)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(UpdateRecordingUI), recording);
                return;
            }

            btnStartRecording.Enabled = !recording;
            btnStopRecording.Enabled = recording;
            cmbVoiceEffects.Enabled = !recording;
            cmbInputDevices.Enabled = !recording;
            cmbOutputDevices.Enabled = !recording;

            lblStatus.Text = recording ? "🔴 IN PROGRESS" : "⏹️ STOP";
            lblStatus.ForeColor = recording ? Color.LimeGreen : Color.LightGray;
        }

        /// <summary>
        /// Safe to call from any thread for the same reason as UpdateRecordingUI.
        /// </summary>
        private void UpdateStatus(string status)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(UpdateStatus), status);
                return;
            }
            lblStatus.Text = status;
        }

        /// <summary>
        /// Ignored while recording. A new choice only sets selectedEffect, which is applied the
        /// next time recording starts.
        /// </summary>
        private void CmbVoiceEffects_SelectedIndexChanged(object? sender, EventArgs e)
        {
            if (cmbVoiceEffects.SelectedItem != null && !isRecording)
            {
                var key = cmbVoiceEffects.SelectedItem.ToString();
                if (!string.IsNullOrEmpty(key) && voiceEffects.TryGetValue(key, out var effect))
                {
                    if (effect != null)
                    {
                        selectedEffect = effect;
                        UpdateStatus($"🎛️ Selected effect: {key}");
                    }
                    else
                    {
                        selectedEffect = null;
                        UpdateStatus($"❌ Invalid effect in the dictionary");
                    }
                }
                else
                {
                    selectedEffect = null;
                    UpdateStatus($"❌ Effect not found or invalid");
                }
            }
        }

        private void BtnRefreshDevices_Click(object? sender, EventArgs e)
        {
            RefreshAudioDevices();
            UpdateStatus("🔄 Updated audio peripherals");
        }

        /// <summary>
        /// Reloads the effect settings without changing the current selection or any running
        /// stream.
        /// </summary>
        private void BtnReloadEffect_Click(object? sender, EventArgs e)
        {
            EffectConfig.Load();
            MessageBox.Show("Configuration reloaded !");
        }

        /// <summary>
        /// The equalizer is tied to the live output stream, so it can only be opened during a
        /// session. The dialog is modal and is disposed when it closes.
        /// </summary>
        private void BtnEqualizer_Click(object? sender, EventArgs e)
        {
            if (isRecording && outputChannel != 0)
            {
                equalizerManager.Activate(outputChannel);

                using var form = new EqualizerForm(equalizerManager);
                form.ShowDialog();
            }
            else
            {
                MessageBox.Show("Start recording to use the equalizer");
            }
        }

        /// <summary>
        /// Releases designer components; BASS is released on FormClosing, not here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
