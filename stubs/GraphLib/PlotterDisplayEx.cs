// Stand-in for the GraphLib plotting control (see the README): a control that draws its data
// sources as line graphs, one pane each, over a gradient background with a grid and axis labels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GraphLib
{
    public class PlotterGraphPaneEx
    {
        public enum LayoutMode
        {
            /// <summary>One pane per data source, stacked vertically.</summary>
            TILES_VER
        }
    }

    public class PlotterDisplayEx : UserControl
    {
        private const int MarginLeft = 50;
        private const int MarginBottom = 16;
        private const int MarginTop = 4;
        private const int MarginRight = 8;
        private const int MaxGridLines = 100;

        public Color BackgroundColorTop = Color.White;
        public Color BackgroundColorBot = Color.White;
        public Color SolidGridColor = Color.DarkGray;
        public Color DashedGridColor = Color.DarkGray;
        /// <summary>Whether the user may move the view; kept for the designer.</summary>
        public bool CanMove;
        public bool HasBoundingBox = true;
        /// <summary>Replay speed; kept for the designer.</summary>
        public float PlaySpeed = 1f;
        public SmoothingMode Smoothing = SmoothingMode.None;
        /// <summary>
        /// OnPaint never reads this field and always stacks one pane per data source vertically,
        /// while the library's control arranges its panes by the layout chosen here.
        /// </summary>
        public PlotterGraphPaneEx.LayoutMode PanelLayout = PlotterGraphPaneEx.LayoutMode.TILES_VER;
        public List<DataSource> DataSources = new List<DataSource>();

        private float gridDistanceX = 1f;
        private float displayMinX = 0f;
        private float displayMaxX = 1f;

        public PlotterDisplayEx()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        public bool DoubleBuffering
        {
            get { return DoubleBuffered; }
            set { DoubleBuffered = value; }
        }

        public void SetGridDistanceX(float distance)
        {
            gridDistanceX = distance;
        }

        public void SetDisplayRangeX(float min, float max)
        {
            displayMinX = min;
            displayMaxX = max;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle area = ClientRectangle;
            if (area.Width <= 0 || area.Height <= 0)
                return;

            using (LinearGradientBrush back = new LinearGradientBrush(area, BackgroundColorTop, BackgroundColorBot, LinearGradientMode.Vertical))
                g.FillRectangle(back, area);

            g.SmoothingMode = Smoothing;
            int count = DataSources.Count;
            for (int i = 0; i < count; i++)
            {
                Rectangle pane = new Rectangle(area.X, area.Y + area.Height * i / count, area.Width, area.Height / count);
                DrawPane(g, pane, DataSources[i]);
            }
            base.OnPaint(e);
        }

        private void DrawPane(Graphics g, Rectangle pane, DataSource src)
        {
            RectangleF plot = new RectangleF(pane.X + MarginLeft, pane.Y + MarginTop,
                                             pane.Width - MarginLeft - MarginRight, pane.Height - MarginTop - MarginBottom);
            if (plot.Width <= 0 || plot.Height <= 0)
                return;

            // The sample array may be replaced by a worker thread while this draws.
            SamplePoint[] samples = src.Samples;
            int n = Math.Min(src.Length, samples.Length);

            float minX = displayMinX, maxX = displayMaxX;
            float minY = src.DisplayMinY, maxY = src.DisplayMaxY;
            if (n > 0 && src.AutoScaleX)
            {
                minX = float.MaxValue; maxX = float.MinValue;
                for (int i = 0; i < n; i++) { minX = Math.Min(minX, samples[i].x); maxX = Math.Max(maxX, samples[i].x); }
            }
            if (n > 0 && src.AutoScaleY)
            {
                minY = float.MaxValue; maxY = float.MinValue;
                for (int i = 0; i < n; i++) { minY = Math.Min(minY, samples[i].y); maxY = Math.Max(maxY, samples[i].y); }
            }
            if (maxX <= minX) maxX = minX + 1f;
            if (maxY <= minY) { minY -= 1f; maxY += 1f; }

            Func<float, float> toX = x => plot.Left + (x - minX) / (maxX - minX) * plot.Width;
            Func<float, float> toY = y => plot.Bottom - (y - minY) / (maxY - minY) * plot.Height;

            using (Pen dashed = new Pen(DashedGridColor) { DashStyle = DashStyle.Dash })
            using (Pen solid = new Pen(SolidGridColor))
            using (Brush text = new SolidBrush(SolidGridColor))
            {
                // Horizontal grid lines, labelled with their value.
                foreach (float y in GridLines(minY, maxY, src.GridDistanceY))
                {
                    g.DrawLine(dashed, plot.Left, toY(y), plot.Right, toY(y));
                    g.DrawString(src.RenderYAxisLabel(y), Font, text, pane.X + 2, toY(y) - Font.Height / 2);
                }
                // Vertical grid lines, labelled through the sample nearest to them.
                foreach (float x in GridLines(minX, maxX, gridDistanceX))
                {
                    g.DrawLine(dashed, toX(x), plot.Top, toX(x), plot.Bottom);
                    if (n > 0)
                        g.DrawString(src.RenderXAxisLabel(NearestSample(samples, n, x)), Font, text, toX(x), plot.Bottom + 1);
                }
                g.DrawLine(solid, plot.Left, plot.Top, plot.Left, plot.Bottom);
                g.DrawLine(solid, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
                if (HasBoundingBox)
                    g.DrawRectangle(solid, pane.X, pane.Y, pane.Width - 1, pane.Height - 1);
            }

            using (Brush name = new SolidBrush(src.GraphColor))
                g.DrawString(src.Name, Font, name, plot.Left + 4, plot.Top);

            int step = Math.Max(1, src.Downsampling);
            List<PointF> points = new List<PointF>();
            for (int i = 0; i < n; i += step)
                points.Add(new PointF(toX(samples[i].x), toY(samples[i].y)));
            if (points.Count > 1)
            {
                using (Pen line = new Pen(src.GraphColor, src.LineHeight))
                    g.DrawLines(line, points.ToArray());
            }
        }

        /// <summary>
        /// The multiples of distance between min and max, at most MaxGridLines of them.
        /// </summary>
        private static IEnumerable<float> GridLines(float min, float max, float distance)
        {
            if (distance <= 0)
                yield break;
            double first = Math.Ceiling(min / distance);
            for (int i = 0; i < MaxGridLines && (first + i) * distance <= max; i++)
                yield return (float)((first + i) * distance);
        }

        private static int NearestSample(SamplePoint[] samples, int n, float x)
        {
            int best = 0;
            for (int i = 1; i < n; i++)
                if (Math.Abs(samples[i].x - x) < Math.Abs(samples[best].x - x))
                    best = i;
            return best;
        }
    }
}
