/*
 * Draws a ring of spokes around the control's centre and animates it with a forms timer. Each tick
 * moves the bright spoke on by one place and repaints. Spokes behind it get less alpha, so a
 * fading tail follows the bright one. The timer runs only while the control is visible, and
 * Segments is never below one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Mivatix.Common.Forms
{
	/// <summary>
	/// Busy spinner: a ring of Segments segments whose bright segment moves on one step each timer
	/// tick while the control is shown.
	/// </summary>
	public class ucSpinner : Control
	{
		/// <summary>
		/// Tick period in milliseconds; with 12 segments one full turn takes 1.2 seconds.
		/// </summary>
		private const int INTERVAL = 100;

		private readonly Timer timer;
		private int segments = 12;
		private int position;

		public ucSpinner()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			BackColor = Color.Transparent;
			ForeColor = Color.White;
			timer = new Timer { Interval = INTERVAL };
			timer.Tick += timer_Tick;
		}

		[Category("Appearance")]
		[Description("Number of segments in the ring")]
		public int Segments
		{
			get { return segments; }
			set
			{
				// Clamping to at least one keeps the modulo in the tick and paint code from
				// dividing by zero.
				segments = Math.Max(1, value);
				Invalidate();
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			// Starting and stopping the timer with visibility means a hidden spinner neither ticks
			// nor repaints.
			timer.Enabled = Visible;
			base.OnVisibleChanged(e);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			timer.Enabled = Visible;
			base.OnHandleCreated(e);
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			position = (position + 1) % segments;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			float outer = Math.Min(Width, Height) / 2f - 8;
			float inner = outer / 2;
			PointF centre = new PointF(Width / 2f, Height / 2f);
			for (int i = 0; i < segments; i++)
			{
				// The segment at position is brightest; those behind it fade out.
				int age = (position - i + segments) % segments;
				// With 12 segments, age 0 gives 255 and age 11 gives 255 - 2200/12 = 72;
				// age*200/segments stays under 200, so no spoke becomes fully transparent.
				int alpha = 255 - age * 200 / segments;
				// Spoke 0 points straight up and later spokes go clockwise, because screen y grows
				// downward and the y terms subtract the cosine.
				double angle = 2 * Math.PI * i / segments;
				using (Pen pen = new Pen(Color.FromArgb(alpha, ForeColor), Math.Max(2f, outer / 6)) { StartCap = LineCap.Round, EndCap = LineCap.Round })
				{
					e.Graphics.DrawLine(pen,
						centre.X + (float)(inner * Math.Sin(angle)), centre.Y - (float)(inner * Math.Cos(angle)),
						centre.X + (float)(outer * Math.Sin(angle)), centre.Y - (float)(outer * Math.Cos(angle)));
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
