// Stand-in for the MS Chart control (System.Windows.Forms.DataVisualization.Charting), written for this
// program from its callers: Mono 6.8's assembly of that name draws nothing and throws from most members.
// This file: named elements and their collections, Legend and Title.

using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>Base of the chart elements looked up by name.</summary>
    public abstract class ChartNamedElement
    {
        public string Name { get; set; } = "";
    }

    /// <summary>A list of chart elements, also indexed by name; changes repaint the chart.</summary>
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        private int suspended;

        internal ChartNamedElementCollection(Chart owner)
        {
            Chart = owner;
        }

        internal Chart Chart { get; private set; }

        public T this[string name]
        {
            get
            {
                T item = FindByName(name);
                if (item == null)
                    throw new ArgumentException("A chart element with the name '" + name + "' could not be found in the " + typeof(T).Name + " collection.");
                return item;
            }
        }

        public T FindByName(string name)
        {
            foreach (T item in this)
            {
                if (item.Name == name)
                    return item;
            }
            return null;
        }

        public int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Name == name)
                    return i;
            }
            return -1;
        }

        /// <summary>Stops point changes of the series from repainting the chart until ResumeUpdates.</summary>
        public void SuspendUpdates()
        {
            suspended++;
        }

        public void ResumeUpdates()
        {
            if (suspended > 0)
                suspended--;
            if (suspended == 0)
                Chart.Invalidate();
        }

        internal bool IsSuspended
        {
            get { return suspended > 0; }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Chart.Attach(item);
            Chart.Invalidate();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            Chart.Attach(item);
            Chart.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Chart.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Chart.Invalidate();
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Chart owner) : base(owner) { }

        /// <summary>Adds a new ChartArea with the given name.</summary>
        public ChartArea Add(string name)
        {
            ChartArea item = new ChartArea(name);
            Add(item);
            return item;
        }
    }

    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        internal SeriesCollection(Chart owner) : base(owner) { }

        /// <summary>Adds a new Series with the given name.</summary>
        public Series Add(string name)
        {
            Series item = new Series(name);
            Add(item);
            return item;
        }

        /// <summary>As the Chart control does, a series that names no chart area is put in the first one.</summary>
        protected override void InsertItem(int index, Series item)
        {
            if (string.IsNullOrEmpty(item.ChartArea) && Chart.ChartAreas.Count > 0)
                item.ChartArea = Chart.ChartAreas[0].Name;
            base.InsertItem(index, item);
        }
    }

    public class LegendCollection : ChartNamedElementCollection<Legend>
    {
        internal LegendCollection(Chart owner) : base(owner) { }

        /// <summary>Adds a new Legend with the given name.</summary>
        public Legend Add(string name)
        {
            Legend item = new Legend(name);
            Add(item);
            return item;
        }
    }

    public class TitleCollection : ChartNamedElementCollection<Title>
    {
        internal TitleCollection(Chart owner) : base(owner) { }

        /// <summary>Adds a title showing the given text.</summary>
        public Title Add(string text)
        {
            Title title = new Title(text);
            title.Name = text;
            Add(title);
            return title;
        }
    }

    public class AnnotationCollection : ChartNamedElementCollection<Annotation>
    {
        internal AnnotationCollection(Chart owner) : base(owner) { }
    }

    /// <summary>The list of series names with their colours, docked to one side of the chart.</summary>
    public class Legend : ChartNamedElement
    {
        public Legend() { }

        public Legend(string name)
        {
            Name = name;
        }

        public bool Enabled { get; set; } = true;
        public Docking Docking { get; set; } = Docking.Right;
        public Color BackColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Black;
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8F);
        public bool IsTextAutoFit { get; set; } = true;
        public int AutoFitMinFontSize { get; set; } = 7;
    }

    /// <summary>A text line docked to one side of the chart (drawn above the areas when docked Top).</summary>
    public class Title : ChartNamedElement
    {
        public Title() { }

        public Title(string text)
        {
            Text = text;
        }

        public string Text { get; set; } = "";
        public Docking Docking { get; set; } = Docking.Top;
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
        public Color ForeColor { get; set; } = Color.Black;
    }
}
