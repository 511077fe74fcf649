using System;
using System.Drawing;
using System.Windows.Forms;
using Vendor.DriveServiceTool.Instruments;

namespace Vendor.DriveServiceTool.Instruments.Example
{
	/// <summary>
	/// A form that hosts two gauges, one in instrument mode and one in value mode, and a track bar
	/// that sets the value of both.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();

			Form form = new Form();
			form.Text = "LinearGauge example";
			form.ClientSize = new Size(420, 330);

			LinearGauge instrument = new LinearGauge();
			instrument.Bounds = new Rectangle(10, 10, 400, 200);
			instrument.DrawInstrument = true;
			instrument.TextLabel = "Speed";
			instrument.TextUnit = "km/h";

			LinearGauge valueGauge = new LinearGauge();
			valueGauge.Bounds = new Rectangle(10, 220, 200, 100);
			valueGauge.TextLabel = "Speed";
			valueGauge.TextUnit = "km/h";

			TrackBar trackBar = new TrackBar();
			trackBar.Bounds = new Rectangle(220, 240, 190, 45);
			trackBar.Minimum = -100;
			trackBar.Maximum = 100;
			trackBar.TickFrequency = 10;
			trackBar.ValueChanged += delegate
			{
				instrument.Value = trackBar.Value;
				valueGauge.Value = trackBar.Value;
			};

			form.Controls.Add(instrument);
			form.Controls.Add(valueGauge);
			form.Controls.Add(trackBar);
			Application.Run(form);
		}
	}
}
