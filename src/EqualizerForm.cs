/*
 * Builds a fixed-size window with one vertical slider and one frequency label for each entry of
 * EqualizerManager.Centers, laid out in 50-pixel columns. Each slider starts at the manager's
 * current gain for its band and sends every change straight back through SetGain, so the form
 * keeps no state of its own.
 */
namespace voxMod_Fm
{
    /// <summary>
    /// One slider a band, from -15 to +15 dB, each setting its band's gain on the live channel.
    /// </summary>
    public class EqualizerForm : Form
    {
        public EqualizerForm(EqualizerManager equalizerManager)
        {
            Text = "Equalizer";
            BackColor = Color.FromArgb(41, 44, 51);
            ForeColor = Color.White;
            Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            // Each band gets a 50-pixel column, plus a 10-pixel margin: ten bands make the window
            // 510 wide.
            ClientSize = new Size(EqualizerManager.Centers.Length * 50 + 10, 200);

            for (int band = 0; band < EqualizerManager.Centers.Length; band++)
            {
                // A fresh copy is taken on each pass because the lambda below would otherwise
                // capture the single loop variable, and every slider would then set band
                // Centers.Length.
                int index = band;
                var center = EqualizerManager.Centers[band];
                var slider = new TrackBar
                {
                    Orientation = Orientation.Vertical,
                    Minimum = -15,
                    Maximum = 15,
                    TickFrequency = 5,
                    Value = (int)equalizerManager.GetGain(band),
                    Location = new Point(10 + band * 50, 10),
                    Size = new Size(45, 150)
                };
                slider.ValueChanged += (sender, e) => equalizerManager.SetGain(index, slider.Value);
                var label = new Label
                {
                    Text = center >= 1000 ? $"{center / 1000}k" : $"{center}",
                    TextAlign = ContentAlignment.MiddleCenter,
                    Location = new Point(10 + band * 50, 165),
                    Size = new Size(45, 20)
                };
                Controls.Add(slider);
                Controls.Add(label);
            }
        }
    }
}
