/*
 * Drives the main form through TestApp, which starts it, clicks buttons by name, reads controls
 * and collects the messages shown, all against the stub audio devices. Where sound is involved,
 * each test checks the speaker output by comparing its levels at chosen frequencies with the
 * microphone's. Some tests overwrite files the form reads, so the restore in finally matters.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using static voxMod_Fm.Tests.TestApp;

namespace voxMod_Fm.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartsWithTheDevicesAndEveryEffect()
        {
            using var app = new TestApp();
            // Each entry is the device number, a colon and the name the stub reports; output 0,
            // the no-sound device, is left out of the list.
            Assert.Equal(new[] { "0: Stand-in microphone (VOXMOD_MIC)" }, app.Get<ComboBox>("cmbInputDevices").Items.Cast<string>());
            Assert.Equal(new[] { "1: Stand-in speaker (VOXMOD_SPEAKER)" }, app.Get<ComboBox>("cmbOutputDevices").Items.Cast<string>());
            var effects = app.Get<ComboBox>("cmbVoiceEffects");
            // The count must match every effect the form offers, so adding or removing an effect
            // changes it.
            Assert.Equal(27, effects.Items.Count);
            Assert.Equal("Normal", effects.SelectedItem);
            // Startup must raise no message.
            Assert.Empty(app.Messages);
        }

        [Fact]
        public void GeometryIsSavedOnCloseAndRestoredUnlessOffScreen()
        {
            using var app = new TestApp();
            app.Form.Location = new Point(120, 80);
            app.Form.Size = new Size(400, 450);
            app.Form.Close();
            // Start builds a new form, which must read back the geometry saved when the last one
            // closed.
            app.Start();
            Assert.Equal(new Point(120, 80), app.Form.Location);
            Assert.Equal(new Size(400, 450), app.Form.Size);

            app.Form.Close();
            // A saved position far off every screen must not be restored as it stands.
            File.WriteAllText("frm_config.json", JsonSerializer.Serialize(new MainForm.FormConfig { X = -5000, Y = -5000, Width = 400, Height = 450 }));
            app.Start();
            Assert.NotEqual(new Point(-5000, -5000), app.Form.Location);
        }

        [Fact]
        public void RefreshDeviceListsTheDevicesAgain()
        {
            using var app = new TestApp();
            app.Get<ComboBox>("cmbInputDevices").Items.Clear();
            app.Click("btnRefreshDevices");
            Assert.Equal("0: Stand-in microphone (VOXMOD_MIC)", app.Get<ComboBox>("cmbInputDevices").SelectedItem);
        }

        [Fact]
        public void ChoosingAnEffectSelectsIt()
        {
            using var app = new TestApp();
            app.Get<ComboBox>("cmbVoiceEffects").SelectedItem = "Low Pass";
            Assert.Equal("🎛️ Selected effect: Low Pass", app.Get<Label>("lblStatus").Text);
            // The output's level at 5000 must fall below a tenth of the microphone's, showing that
            // the recording used the selected effect.
            var output = app.Record("Low Pass");
            Assert.True(Level(output, 5000) < 0.1 * Level(app.Mic, 5000));
        }

        [Fact]
        public void StartRecordsTheMicrophoneAndStopEndsIt()
        {
            using var app = new TestApp();
            app.Click("btnStartRecording");
            Assert.False(app.Get<Button>("btnStartRecording").Enabled);
            Assert.False(app.Get<ComboBox>("cmbVoiceEffects").Enabled);
            Pump(600);
            app.Click("btnStopRecording");
            Assert.True(app.Get<Button>("btnStartRecording").Enabled);
            Assert.True(app.Get<ComboBox>("cmbVoiceEffects").Enabled);
            // With the Normal effect, the speaker file starts with exactly the microphone's
            // samples.
            Assert.Equal(app.Mic, app.Speaker().Take(app.Mic.Length));

            // Without mic.wav the stub's BASS_RecordStart fails with BASS_ERROR_FILEOPEN; the form
            // must report this once and enable Start again.
            File.Delete("mic.wav");
            app.Click("btnStartRecording");
            Assert.Equal("Startup error: Recording start error: BASS_ERROR_FILEOPEN", app.Messages.Single());
            Assert.True(app.Get<Button>("btnStartRecording").Enabled);
        }

        [Fact]
        public void ReloadEffectsJsonUsesTheNewValues()
        {
            var path = Path.Combine(System.AppContext.BaseDirectory, "voice_effects.json");
            var json = File.ReadAllText(path);
            using var app = new TestApp();
            try
            {
                // This overwrites the shared voice_effects.json, and the finally block puts the
                // original text back.
                File.WriteAllText(path, "{ \"Deep Voice\": { \"fPitchShift\": 2 } }");
                app.Click("btnReloadEffect");
                Assert.Equal("Configuration reloaded !", app.Messages.Single());
                var output = app.Record("Deep Voice");
                // With a pitch factor of 2 the tone moves up an octave, so the level at 2000 must
                // exceed twice the level at 1000.
                Assert.True(Level(output, 2000) > 2 * Level(output, 1000));

                // A malformed file leaves every value at its default, 0.5.
                File.WriteAllText(path, "{ \"Deep Voice\": ");
                app.Click("btnReloadEffect");
                output = app.Record("Deep Voice");
                // At 0.5 the shift goes an octave down, to 500.
                Assert.True(Level(output, 500) > 2 * Level(output, 1000));
            }
            finally
            {
                File.WriteAllText(path, json);
            }
        }

        [Fact]
        public void EqualizerNeedsARecordingAndItsSliderSetsTheBandOnTheLiveChannel()
        {
            using var app = new TestApp();
            app.Click("btnEqualizer");
            Assert.Equal("Start recording to use the equalizer", app.Messages.Single());

            // The 1 kHz slider goes to +15 dB while recording: the tone is louder after the change.
            var output = app.Record("Normal", equalizer =>
            {
                Assert.IsType<EqualizerForm>(equalizer);
                // ElementAt(5) is the sixth slider in creation order, the one the comment above
                // takes as the 1 kHz band.
                equalizer.Controls.OfType<TrackBar>().ElementAt(5).Value = 15;
                Pump(100);
            });
            // Output and mic are measured with the same 0.3 and 0.4 bounds; +15 dB is about 5.6
            // times the amplitude, so requiring 3 times leaves a margin, while the 200 band must
            // stay under 1.2 times.
            Assert.True(Level(output, 1000, 0.3, 0.4) > 3 * Level(app.Mic, 1000, 0.3, 0.4));
            Assert.True(Level(output, 200, 0.3, 0.4) < 1.2 * Level(app.Mic, 200, 0.3, 0.4));
        }

        [Fact]
        public void CloseAndMinimizeButtons()
        {
            using var app = new TestApp();
            app.Click("AppMinimize");
            // With no window manager to iconify it, as under Xvfb, Mono's form keeps the state
            // asked for in its own field.
            var asked = typeof(Form).GetField("window_state", BindingFlags.NonPublic | BindingFlags.Instance)!;
            Assert.Equal(FormWindowState.Minimized, asked.GetValue(app.Form));
            // Close must dispose the form and save its geometry to frm_config.json, the file the
            // geometry test reads back.
            app.Click("AppClose");
            Assert.True(app.Form.IsDisposed);
            Assert.True(File.Exists("frm_config.json"));
        }
    }
}
