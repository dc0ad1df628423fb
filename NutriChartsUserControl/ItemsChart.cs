using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace NutriChartsUserControl
{
    /// <summary>
    /// Base of <see cref="BarChart"/> and <see cref="PieChart"/>: an ItemsControl without item
    /// containers that draws its items itself in OnRender, and redraws when the collection
    /// changes or when an item raises PropertyChanged.
    /// </summary>
    public abstract class ItemsChart : ItemsControl
    {
        private readonly List<INotifyPropertyChanged> observados = new List<INotifyPropertyChanged>();

        protected ItemsChart()
        {
            // An empty template: the items are drawn by OnRender, not shown as containers.
            Template = new ControlTemplate(GetType());
            SizeChanged += (sender, e) => InvalidateVisual();
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            foreach (INotifyPropertyChanged item in observados)
                item.PropertyChanged -= Item_PropertyChanged;
            observados.Clear();
            foreach (object item in Items)
            {
                INotifyPropertyChanged observable = item as INotifyPropertyChanged;
                if (observable == null)
                    continue;
                observable.PropertyChanged += Item_PropertyChanged;
                observados.Add(observable);
            }
            InvalidateVisual();
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (Background != null)
                drawingContext.DrawRectangle(Background, null, new Rect(RenderSize));
        }
    }
}
