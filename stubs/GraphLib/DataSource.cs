// Stand-in for the GraphLib plotting control (see the README): one series of samples that
// PlotterDisplayEx draws, with its colour, scaling, grid and axis labels.
using System;
using System.Drawing;

namespace GraphLib
{
    public struct SamplePoint
    {
        public float x;
        public float y;
    }

    public class DataSource
    {
        public delegate string OnDrawXAxisLabelEvent(DataSource src, int idx);
        public delegate string OnDrawYAxisLabelEvent(DataSource src, float value);

        /// <summary>Gives the X axis label at a sample index.</summary>
        public event OnDrawXAxisLabelEvent OnRenderXAxisLabel;
        /// <summary>Gives the Y axis label of a value.</summary>
        public OnDrawYAxisLabelEvent OnRenderYAxisLabel;

        public string Name = "";
        public Color GraphColor = Color.Black;
        /// <summary>Width of the line, in pixels.</summary>
        public float LineHeight = 1f;
        public bool AutoScaleX;
        public bool AutoScaleY;
        /// <summary>One sample in every Downsampling is drawn.</summary>
        public int Downsampling = 1;
        public SamplePoint[] Samples = new SamplePoint[0];

        internal float GridDistanceY = 1f;
        internal float DisplayMinY = 0f;
        internal float DisplayMaxY = 1f;

        private int length;

        /// <summary>
        /// Number of samples drawn; growing it keeps the samples already there.
        /// </summary>
        public int Length
        {
            get { return length; }
            set
            {
                if (value > Samples.Length)
                {
                    SamplePoint[] grown = new SamplePoint[value];
                    Array.Copy(Samples, grown, Samples.Length);
                    Samples = grown;
                }
                length = value;
            }
        }

        public void SetGridDistanceY(float distance)
        {
            GridDistanceY = distance;
        }

        public void SetDisplayRangeY(float min, float max)
        {
            DisplayMinY = min;
            DisplayMaxY = max;
        }

        internal string RenderXAxisLabel(int idx)
        {
            OnDrawXAxisLabelEvent render = OnRenderXAxisLabel;
            return render != null ? render(this, idx) : Samples[idx].x.ToString();
        }

        internal string RenderYAxisLabel(float value)
        {
            OnDrawYAxisLabelEvent render = OnRenderYAxisLabel;
            return render != null ? render(this, value) : value.ToString();
        }
    }
}
