/*
 * A bordered control animates a run of Pips gradient blocks, each PipWidth wide, sliding left to
 * right. Start resets the position and starts a timer; each tick advances the position one pixel
 * and invalidates the control. OnPaint draws the blocks only while the timer is enabled, so after
 * Stop only the background and border remain. The position wraps at Width plus the run's width, so
 * the run enters from beyond the left edge and leaves fully past the right edge before it starts
 * over.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MapInstaller
{
    /// <summary>
    /// A progress bar for work of unknown length: between Start() and Stop() a block of pips
    /// runs across the bar, one step each Speed milliseconds.
    /// </summary>
    public class IndeterminateProgressBar : Control
    {
        /// <summary>
        /// This is the Windows Forms timer, so ticks run on the UI thread and can change position
        /// and call Invalidate without locking.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// The run's right end in pixels from the left edge, ranging from 0 to Width + PipWidth *
        /// pips - 1.
        /// </summary>
        private int position;
        private int pips = 10;
        private Color borderDark = Color.Black;
        private Color borderLight = Color.White;
        private Color colorFrom = Color.LimeGreen;
        private Color colorTo = Color.Green;

        /// <summary>
        /// Adding this control and its timer to container lets the container dispose both; a null
        /// container throws here.
        /// </summary>
        public IndeterminateProgressBar(IContainer container)
        {
            container.Add(this);
            // Double-buffered user painting keeps the frequent repaints from flickering.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            timer = new Timer(container);
            // The default is one step every 10 ms; Speed changes it.
            timer.Interval = 10;
            timer.Tick += new EventHandler(timer_Tick);
        }

        public Color BorderDark { get { return borderDark; } set { borderDark = value; Invalidate(); } }
        public Color BorderLight { get { return borderLight; } set { borderLight = value; Invalidate(); } }
        public Color ColorFrom { get { return colorFrom; } set { colorFrom = value; Invalidate(); } }
        public Color ColorTo { get { return colorTo; } set { colorTo = value; Invalidate(); } }
        public int Pips { get { return pips; } set { pips = value; Invalidate(); } }
        public int Speed { get { return timer.Interval; } set { timer.Interval = value; } }

        public void Start()
        {
            position = 0;
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
            position = 0;
            Invalidate();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // For example, with Width 100, Height 20 and 10 pips, PipWidth is 10, so position runs
            // from 0 to 199 and then wraps to 0.
            position = (position + 1) % (Width + PipWidth * pips);
            Invalidate();
        }

        private int PipWidth
        {
            // A height of 20 gives 10; any height below 4 gives the floor of 2.
            get { return Math.Max(2, Height / 2); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            // Blocks are inset 2 pixels top and bottom, so tiny sizes skip them.
            if (timer.Enabled && Width > 2 && Height > 2)
            {
                // left starts one full run width to the left of the control, so at position 0
                // every block is hidden.
                int left = position - PipWidth * pips;
                // The gradient is vertical, so colour varies only with y and every block gets the
                // same shading wherever it sits.
                using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, PipWidth, Height), colorFrom, colorTo, LinearGradientMode.Vertical))
                {
                    for (int i = 0; i < pips; i++)
                    {
                        // Each block leaves a 1-pixel gap on either side and 2 pixels above and
                        // below.
                        g.FillRectangle(brush, left + i * PipWidth + 1, 2, PipWidth - 2, Height - 4);
                    }
                }
            }
            // Dark top and left edges with light bottom and right edges give a sunken look; they
            // are drawn after the blocks so they stay on top.
            using (Pen dark = new Pen(borderDark), light = new Pen(borderLight))
            {
                g.DrawLine(dark, 0, 0, Width - 1, 0);
                g.DrawLine(dark, 0, 0, 0, Height - 1);
                g.DrawLine(light, 0, Height - 1, Width - 1, Height - 1);
                g.DrawLine(light, Width - 1, 0, Width - 1, Height - 1);
            }
        }
    }
}
