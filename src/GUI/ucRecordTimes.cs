/*
 * Draws a 24-hour strip running from noon at the left edge through midnight at the centre to noon
 * at the right, with one recording window around sunset and one around sunrise, and lets the user
 * hover over and click on the window edges. Times are stored shifted by 12 hours, so internal 0 is
 * noon, and the public properties convert on the way in and out. In relative mode the four window
 * fields hold hour offsets from sunset or sunrise; in absolute mode they hold shifted clock times,
 * and TimesRelativeToSun converts between the two. Mouse handlers set Hover and SelectedIndex,
 * whose setters repaint, and OnPaint works out every pixel position from the same fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalveRen.Properties;

namespace GalveRen.GUI
{
    public class ucRecordTimes : UserControl
    {
        /// <summary>
        /// OnPaint casts this to 0..4 to index its edge arrays; None (4) draws no selection.
        /// </summary>
        public enum Selection
        {
            T1_Start, T1_End,
            T2_Start, T2_End, None
        }

        /// <summary>
        /// T1A through T2B are consecutive, so subtracting T1A gives an index 0..3 into the paint
        /// arrays.
        /// </summary>
        private enum HoverItem
        {
            None = 0, Sunset, Sunrise, T1A, T1B, T2A, T2B
        }

        private IContainer components;
        private bool relative_times = true;
        /// <summary>
        /// Relative mode: hours before sunset, after sunset, before sunrise and after sunrise.
        /// Absolute mode: the window edges on the shifted 0..24 scale.
        /// </summary>
        private TimeSpan t1s;
        private TimeSpan t1e;
        private TimeSpan t2s;
        private TimeSpan t2e;
        /// <summary>
        /// Kept shifted by 12 hours: sunset within 1..11 and sunrise within 13..23, which is clock
        /// 13:00–23:00 and 01:00–11:00.
        /// </summary>
        private TimeSpan sunrise;
        private TimeSpan sunset;
        private Selection selection = Selection.None;

        public ucRecordTimes()
        {
            InitializeComponent();
            // Replaces the FixedSingle border set in InitializeComponent; OnPaint draws its own
            // one-pixel frame.
            BorderStyle = BorderStyle.None;
        }

        private static double bound(double val, double min, double max)
        {
            if (val < min) return min;
            if (val > max) return max;
            return val;
        }

        /// <summary>
        /// Maps any hour count into [0, 24). The negative branch adds whole days, e.g. -6 gives -6
        /// - 24*Floor(-0.25) = 18, where % alone would give -6.
        /// </summary>
        private static double wrap(double hours)
        {
            if (hours < 0)
                return hours - 24 * Math.Floor(hours / 24);
            return hours % 24;
        }

        /// <summary>
        /// Relative: hours before sunset, capped at Sunset so the window starts no earlier than
        /// noon. Absolute: a clock time stored shifted by -12 and kept no later than t1e; the
        /// getter adds 12 back, so stored 6 reads as 18:00.
        /// </summary>
        public TimeSpan T1Start { get
        {
            if (TimesRelativeToSun) return t1s;
            return TimeSpan.FromHours(t1s.TotalHours + 12);
        }
            set { if (TimesRelativeToSun) { t1s = value; if (value > Sunset) t1s = Sunset; }
            else { t1s = TimeSpan.FromHours(wrap(value.TotalHours - 12));
            if (t1s > t1e) t1s = t1e; } } }
        public TimeSpan T1End { get
        {
            if (TimesRelativeToSun) return t1e;
            return TimeSpan.FromHours(t1e.TotalHours + 12);
        }
            set
            { 
                if (TimesRelativeToSun) {
                    // Caps the offset so that sunset plus the offset falls no later than midnight,
                    // 12 on the shifted scale.
                    t1e = value; if (t1e.TotalHours + Sunset.TotalHours > 12) t1e = TimeSpan.FromHours(12 - Sunset.TotalHours); }
                else { t1e = TimeSpan.FromHours(wrap(value.TotalHours - 12));
                // The absolute end is clamped between t1s and t2s, which keeps the two windows in
                // order and stops them overlapping.
                if (t1e < t1s) { t1e = t1s; return; }
                if (t1e > t2s) t1e = t2s;
                }
            } }
        /// <summary>
        /// Relative: hours before sunrise, capped at Sunrise - 12 so the window starts no earlier
        /// than midnight. Absolute: stored as clock time + 12, wrapped, and clamped between t1e and
        /// t2e; the getter subtracts 12, so stored 17 reads as 05:00.
        /// </summary>
        public TimeSpan T2Start
        { get
        {
            if (TimesRelativeToSun) return t2s;
            return TimeSpan.FromHours(t2s.TotalHours - 12);
        }
            set 
            { 
                if (TimesRelativeToSun) {
                    t2s = value; if (t2s.TotalHours > Sunrise.TotalHours - 12) t2s = TimeSpan.FromHours(Sunrise.TotalHours - 12);
                }
                else { t2s = TimeSpan.FromHours(wrap(value.TotalHours + 12));
                if (t2s > t2e) { t2s = t2e; return; }
                if (t2s < t1e) t2s = t1e;
                } } }
        public TimeSpan T2End { get
        {
            if (TimesRelativeToSun) return t2e;
            return TimeSpan.FromHours(t2e.TotalHours - 12);
        }
            set 
            {
                if (TimesRelativeToSun) {
                    // Caps the offset so that sunrise plus the offset reaches at most 24, the next
                    // noon.
                    t2e = value; if (t2e.TotalHours + Sunrise.TotalHours > 24) t2e = TimeSpan.FromHours(24 - Sunrise.TotalHours);
                }
                else { t2e = TimeSpan.FromHours(wrap(value.TotalHours + 12));
                if (t2e < t2s) t2e = t2s;
                } } }

        public TimeSpan Sunset { get { return sunset; }
            // Example: 19:30 gives wrap(7.5) = 7.5, while 09:00 gives wrap(-3) = 21, which is then
            // clamped to 11.
            set { sunset = TimeSpan.FromHours(Math.Max(1, Math.Min(11, wrap(value.TotalHours - 12)))); } }
        public TimeSpan Sunrise { get { return sunrise; }
            // Example: 06:00 gives wrap(18) = 18, while 14:00 gives wrap(26) = 2, which is then
            // clamped to 13.
            set { sunrise = TimeSpan.FromHours(Math.Max(13, Math.Min(23, wrap(value.TotalHours + 12)))); } }

        /// <summary>
        /// Relative: the length is the offset before the sun event plus the offset after it.
        /// Absolute: end minus start, wrapped into [0, 24).
        /// </summary>
        public TimeSpan T1Period
        { get { if (TimesRelativeToSun) return TimeSpan.FromHours(T1End.TotalHours + T1Start.TotalHours);
            return TimeSpan.FromHours(wrap(T1End.TotalHours - T1Start.TotalHours)); } }
        public TimeSpan T2Period
        { get { if (TimesRelativeToSun) return TimeSpan.FromHours(T2End.TotalHours + T2Start.TotalHours);
            return TimeSpan.FromHours(wrap(T2End.TotalHours - T2Start.TotalHours));  } }
        public TimeSpan TotalPeriod { get { return T1Period + T2Period; } }

        public bool TimesRelativeToSun { get
        {
            return relative_times;
        } set {
            // The flag flips before converting, so the getters below return the raw stored values
            // and the setters apply the new mode's caps.
            if (value == relative_times) return;
            relative_times = value;
            if (!DesignMode)
            {
                if (relative_times)
                {
                    // Absolute to relative: each edge becomes its distance from the sun event,
                    // floored at 0. With Sunset 7 (19:00), stored t1s 6 and t1e 9 become T1Start 7
                    // - 6 = 1 and T1End min(5, 2) = 2.
                    T1Start = TimeSpan.FromHours(Math.Max(0, Sunset.TotalHours - T1Start.TotalHours));
                    T1End = TimeSpan.FromHours(Math.Max(0, Math.Min(12 - Sunset.TotalHours,
                        T1End.TotalHours - Sunset.TotalHours)));
                    T2Start = TimeSpan.FromHours(Math.Max(0, Math.Min(Sunrise.TotalHours - 12, Sunrise.TotalHours - T2Start.TotalHours)));
                    T2End = TimeSpan.FromHours(Math.Max(0,
                        T2End.TotalHours - Sunrise.TotalHours));
                }
                else
                {
                    // Relative to absolute works on the fields directly, so none of the absolute
                    // setters' ordering clamps run here. Continuing the example, t1s = 7 - 1 = 6
                    // and t1e = 7 + 2 = 9.
                    t1s = sunset - t1s;
                    t1e = sunset + t1e;
                    t2s = sunrise - t2s;
                    t2e = sunrise + t2e;
                }
            }
            Invalidate(); } }

        /// <summary>
        /// Maps the shifted 0..24 scale linearly across Width; the sun ticks are cut to whole
        /// pixels, so Width 236 with Sunset 7 gives (int)68.83 = 68.
        /// </summary>
        private float sunset_x() { return (int)(Width * Sunset.TotalHours / 24); }
        private float sunrise_x() { return (int)(Width * Sunrise.TotalHours / 24); }
        /// <summary>
        /// In relative mode the window starts at the sun time minus the before-offset; in absolute
        /// mode the field is already a position on the scale.
        /// </summary>
        private float t1start_x() {

            if (TimesRelativeToSun)
                return Width * (float) (Sunset.TotalHours - T1Start.TotalHours) / 24;
            return Width * (float)t1s.TotalHours / 24;
        }
        private float t1_width()
        {
            return Width * (float)T1Period.TotalHours / 24;
        }
        private float t2start_x()
        {
            if (TimesRelativeToSun)
                return Width * (float) (Sunrise.TotalHours - T2Start.TotalHours) / 24;
            return Width * (float)t2s.TotalHours / 24;
        }
        private float t2_width()
        {
            return Width * (float)T2Period.TotalHours / 24;
        }

        private RectangleF selection_highlight()
        {
            return new RectangleF();
        }

        /// <summary>
        /// Draws short ticks at the top and bottom edges at x and the icon centred on x. Any text
        /// goes to the right of x in the left half and to its left in the right half, so it stays
        /// inside the control.
        /// </summary>
        private void paint_sun(Graphics g, Pen p, float x, Image icon, string text)
        {
            g.DrawLine(p, x, 0, x, 3);
            g.DrawLine(p, x, Height - 4, x, Height);
            if (!string.IsNullOrEmpty(text))
            {
                using (var f = new Font(Font.FontFamily, 8))
                using (var b = new SolidBrush(p.Color))
                {
                    
                    var size = g.MeasureString(text, f);
                    float left = x < Width / 2 ? x + 10 : x - size.Width - 10;
                    g.DrawString(text, f, b, left, (Height/2)-8);
                }
            }
            g.DrawImage(icon, x - 12, 4, 24, 24);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The two recording windows, shaded across the full height.
            using (Brush b = new SolidBrush(Style.AnabatLightGrey))
            {
                e.Graphics.FillRectangle(b, new RectangleF(t1start_x(), 0, t1_width(), Height));
                e.Graphics.FillRectangle(b, new RectangleF(t2start_x(), 0, t2_width(), Height));
            }
            // ticks holds the quarter boundaries (noon, sunset, midnight, sunrise, noon); starts
            // holds the four window edges in Selection order.
            float[] ticks = new float[] {0, sunset_x(), Width / 2, sunrise_x(), Width};
            float[] starts = new float[] {t1start_x(), t1start_x() + t1_width(),
                t2start_x(), t2start_x() + t2_width()};
            int si = (int) SelectedIndex;
            if (si < 4)
            {
                using (var b = new SolidBrush(Style.AnabatCharcoal))
                {
                    if (TimesRelativeToSun)
                    {

                        // Relative mode shades the offset part of the selected edge: for a start,
                        // from the window start to the next sun tick; for an end, from the sun
                        // tick to the window end. si 0 fills starts[0] to ticks[1], the sunset
                        // tick.
                        if (si == 0 || si == 2)
                            e.Graphics.FillRectangle(b, starts[si] + 1, 1, ticks[si+1] - starts[si] - 1, Height - 2);
                        else if (si == 1 || si == 3)
                            e.Graphics.FillRectangle(b, ticks[si] + 1, 1, starts[si] - ticks[si] - 1, Height - 2);
                    }
                    else
                        e.Graphics.FillRectangle(b, starts[si] - 1, 0, 3, Height);
                }
            }
            int hi;
            // The hovered window edge as an index 0..3 into ticks or starts, or -1 when a sun
            // marker or nothing is hovered.
            if (Hover >= HoverItem.T1A && Hover <= HoverItem.T2B)
                hi = (int)Hover - (int)HoverItem.T1A;
            else hi = -1;
            if (-1 < hi)
            {
                using (var b = new SolidBrush(Style.AnabatSilver))
                {
                    // Relative mode shades the whole quarter from ticks[hi] to ticks[hi+1]; for
                    // example T2A (hi 2) covers midnight to sunrise. Absolute mode draws a 3-pixel
                    // bar centred on the edge.
                    if (TimesRelativeToSun)

                            e.Graphics.FillRectangle(b, ticks[hi] + 1f, 1, ticks[hi + 1] - ticks[hi] - 1, Height - 2);
                    else
                        e.Graphics.FillRectangle(b, starts[hi] - 1, 0, 3, Height);
                }
            }

            using (Pen s = new Pen(Style.AnabatSilver))
            {
                e.Graphics.DrawRectangle(s, new Rectangle(0, 0, Width - 1, Height - 1));
                if (TimesRelativeToSun)
                {

                    // Sunset on the shifted scale reads directly as PM hours; Sunrise lies within
                    // 13..23, so subtracting 12 gives AM hours, e.g. 18 shows 6 AM.
                    paint_sun(e.Graphics, s, sunset_x(), Resources.moon_24x24, Hover == HoverItem.Sunset ?
                       string.Format("{0:d}:{1:d2} PM", Sunset.Hours, Sunset.Minutes) : "");
                    paint_sun(e.Graphics, s, sunrise_x(), Resources.sun_24x24, Hover == HoverItem.Sunrise ?
                       string.Format("{0:d}:{1:d2} AM", Sunrise.Hours-12, Sunrise.Minutes) : "");
                }
            }
            // The centred Text is drawn only while nothing is hovered, so it never competes with a
            // sun label.
            if (Hover == HoverItem.None)
            {
                using (var f = new Font(Font.FontFamily, 8))
                {
                    using (var b = new SolidBrush(Style.AnabatSilver))
                    {
                        var size = e.Graphics.MeasureString(Text, f);
                        e.Graphics.DrawString(Text, f, b, (Width - size.Width)/2, (Height - size.Height)/2);
                    }
                }
            }
        }

        /// <summary>
        /// Repaints and raises SelectedIndexChanged only when the value really changes.
        /// </summary>
        public Selection SelectedIndex { get { return selection; }
            set
            {
                if (value == selection) return;
                selection = value;
                Invalidate();
                if (SelectedIndexChanged != null) SelectedIndexChanged(this, new EventArgs());
            } }

        [Category("Action")]
        [Description("Occurs when the value of the SelectedIndex property changes.")]
        public event EventHandler SelectedIndexChanged;

        private void ucRecordTimes_MouseClick(object sender, MouseEventArgs e)
        {
            if (TimesRelativeToSun)
            {
                // Relative mode picks by quarter: before sunset, sunset to midnight, midnight to
                // sunrise, after sunrise.
                if (e.X < sunset_x())
                    SelectedIndex = Selection.T1_Start;
                else if (e.X < Width / 2)
                    SelectedIndex = Selection.T1_End;
                else if (e.X < sunrise_x())
                    SelectedIndex = Selection.T2_Start;
                else SelectedIndex = Selection.T2_End;
            }
            else
            {
                // Absolute mode splits at three midpoints: halfway across T1, halfway between T1's
                // end and T2's start, and halfway across T2.
                if (e.X < t1start_x() + t1_width()/2)
                    SelectedIndex = Selection.T1_Start;
                else if (e.X < (t1start_x() + t1_width() + t2start_x()) / 2)
                    SelectedIndex = Selection.T1_End;
                else if (e.X < t2start_x() + t2_width()/2)
                    SelectedIndex = Selection.T2_Start;
                else SelectedIndex = Selection.T2_End;
            }
        }

        /// <summary>
        /// Finds the index of the point nearest x in one scan. On a tie the earlier index wins,
        /// because only a strictly smaller distance replaces it; an empty array returns 0.
        /// </summary>
        private int find_closest(float x, float[] points)
        {
            int imin = 0;
            float min = 0;
            for (int i = 0; i < points.Length; i++)
            {
                float dist = Math.Abs(x - points[i]);
                if (i == 0 || dist < min)
                {
                    imin = i;
                    min = dist;
                }
            }
            return imin;
        }

        private void ucRecordTimes_MouseMove(object sender, MouseEventArgs e)
        {
            float sunset_tick = sunset_x();
            float sunrise_tick = sunrise_x();
            if (TimesRelativeToSun)
            {
                // A 20-pixel band centred on each sun tick hovers the sun itself so its time label
                // shows; the rest of each quarter hovers that quarter, and x at or beyond Width
                // clears the hover.
                if (e.X < sunset_tick - 10)
                    Hover = HoverItem.T1A;
                else if (e.X < sunset_tick + 10)
                    Hover = HoverItem.Sunset;
                else if (e.X < Width / 2)
                    Hover = HoverItem.T1B;
                else if (e.X < sunrise_tick - 10)
                    Hover = HoverItem.T2A;
                else if (e.X < sunrise_tick + 10)
                    Hover = HoverItem.Sunrise;
                else if (e.X < Width)
                    Hover = HoverItem.T2B;
                else Hover = HoverItem.None;
            }
            else
            {
                float[] points = new float[]
                    {
                        t1start_x(), t1start_x() + t1_width(),
                        t2start_x(), t2start_x() + t2_width(),
                    };
                HoverItem[] items = new HoverItem[]
                    {
                        HoverItem.T1A, HoverItem.T1B, HoverItem.T2A, HoverItem.T2B
                    };
                // Absolute mode hovers whichever of the four window edges lies closest to the
                // pointer.
                Hover = items[find_closest(e.X, points)];
            }
        }

        private void ucRecordTimes_MouseLeave(object sender, EventArgs e)
        {
            Hover = HoverItem.None;
        }

        private HoverItem hover;

        /// <summary>
        /// Repaints only on a change, so mouse moves within one region trigger no redraw.
        /// </summary>
        private HoverItem Hover { get { return hover; } set { if (hover == value) return;
            hover = value; Invalidate(); } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            BorderStyle = BorderStyle.FixedSingle;
            Name = "ucRecordTimes";
            Size = new Size(236, 38);
            MouseClick += new MouseEventHandler(ucRecordTimes_MouseClick);
            MouseLeave += new EventHandler(ucRecordTimes_MouseLeave);
            MouseMove += new MouseEventHandler(ucRecordTimes_MouseMove);
            ResumeLayout(false);
        }
    }
}
