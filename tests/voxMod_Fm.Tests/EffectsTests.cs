using System;
using System.Linq;
using static voxMod_Fm.Tests.TestApp;

namespace voxMod_Fm.Tests
{
    public class EffectsTests
    {
        /// <summary>
        /// Every effect in the list, recorded from the four tones of the microphone with the values
        /// of voice_effects.json, changes them the way its values ask.
        /// </summary>
        [Fact]
        public void EachEffectChangesTheSoundAsItsValuesAsk()
        {
            using var app = new TestApp();
            var mic = app.Mic;
            var pitches = new (string Effect, double Ratio)[]
            {
                ("Robot", 0.8 * Math.Pow(2, -2 / 12.0)), ("Alien", 1.3), ("Deep Voice", 0.7), ("High-pitched", 1.6),
                ("Vocodeur", 0.9), ("Auto-Tune", Math.Pow(2, 2 / 12.0)), ("Démon", 0.6), ("Baby", 1.8),
                ("Giant", 0.55), ("Pitch Shift", 1.25)
            };
            foreach (var (effect, ratio) in pitches)
            {
                var output = app.Record(effect);
                Assert.True(Level(output, 1000 * ratio) > 2 * Level(output, 1000), effect);
            }

            Assert.Equal(mic, app.Record("Normal").Take(mic.Length));

            // A delayed copy or a reverberation goes on after the microphone's tones end at 0.4 s.
            foreach (var effect in new[] { "Echo", "Delay", "Reverberation", "Stadium", "Harmoniseur" })
                Assert.True(Rms(app.Record(effect), 0.5, 0.9) > 0.05 * Rms(mic, 0.1, 0.4), effect);

            foreach (var effect in new[] { "Chorus", "Flanger", "Phaser" })
            {
                var difference = mic.Zip(app.Record(effect), (x, y) => x - y).ToArray();
                Assert.True(Rms(difference, 0.1, 0.4) > 0.1 * Rms(mic, 0.1, 0.4), effect);
            }

            // The quiet start comes closer to the loud rest.
            foreach (var effect in new[] { "Radio", "Compresseur" })
            {
                var output = app.Record(effect);
                Assert.True(Rms(output, 0.2, 0.4) / Rms(output, 0.02, 0.1) < 0.8 * Rms(mic, 0.2, 0.4) / Rms(mic, 0.02, 0.1), effect);
            }

            // More than a fifth of the distorted sound's power lies outside the four tones.
            var distorted = app.Record("Distorsion");
            var power = Math.Pow(Rms(distorted, 0.15, 0.35), 2);
            Assert.True(power - Tones.Sum(f => Math.Pow(Level(distorted, f), 2) / 2) > 0.2 * power);

            var phone = app.Record("Phone");
            Assert.True(Level(phone, 200) < 0.6 * Level(mic, 200) && Level(phone, 5000) < 0.6 * Level(mic, 5000));
            Assert.True(Level(phone, 1000) > 0.8 * Level(mic, 1000));

            var highPass = app.Record("High Pass");
            Assert.True(Level(highPass, 200) < 0.1 * Level(mic, 200) && Level(highPass, 5000) > 0.8 * Level(mic, 5000));

            var equalized = app.Record("Parametric EQ");
            Assert.True(Level(equalized, 2500) > 1.6 * Level(mic, 2500) && Level(equalized, 200) < 1.2 * Level(mic, 200));

            // The level swells and falls six times a second.
            var tremolo = app.Record("Tremolo");
            var levels = Enumerable.Range(15, 25).Select(i => Rms(tremolo, i / 100.0, (i + 1) / 100.0)).ToArray();
            Assert.True(levels.Max() > 3 * levels.Min());
        }
    }
}
