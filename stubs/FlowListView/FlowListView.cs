// Stand-in for the DLToolkit.Forms.Controls.FlowListView package (no registry here serves it): only the members CyleRa calls.
// A ListView whose rows each hold FlowColumnCount items, one cell per item built from FlowColumnTemplate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    public class FlowListView : ListView
    {
        public static readonly BindableProperty FlowItemsSourceProperty =
            BindableProperty.Create(nameof(FlowItemsSource), typeof(IList), typeof(FlowListView),
                propertyChanged: (b, o, n) => ((FlowListView)b).OnFlowItemsSourceChanged(o as IList, n as IList));

        int flowColumnCount = 1;
        DataTemplate flowColumnTemplate;

        public FlowListView()
        {
            ItemTemplate = new DataTemplate(() => new RowCell(this));
        }

        public IList FlowItemsSource
        {
            get => (IList)GetValue(FlowItemsSourceProperty);
            set => SetValue(FlowItemsSourceProperty, value);
        }

        public int FlowColumnCount
        {
            get => flowColumnCount;
            set { flowColumnCount = Math.Max(1, value); BuildRows(); }
        }

        public DataTemplate FlowColumnTemplate
        {
            get => flowColumnTemplate;
            set { flowColumnTemplate = value; BuildRows(); }
        }

        void OnFlowItemsSourceChanged(IList oldItems, IList newItems)
        {
            if (oldItems is INotifyCollectionChanged oldNotify) oldNotify.CollectionChanged -= OnItemsChanged;
            if (newItems is INotifyCollectionChanged newNotify) newNotify.CollectionChanged += OnItemsChanged;
            BuildRows();
        }

        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => BuildRows();

        // Groups the items into rows of FlowColumnCount and shows those rows.
        void BuildRows()
        {
            var items = FlowItemsSource;
            if (items == null)
            {
                ItemsSource = null;
                return;
            }
            var rows = new List<List<object>>();
            for (int i = 0; i < items.Count; i += flowColumnCount)
            {
                var row = new List<object>();
                for (int j = i; j < i + flowColumnCount && j < items.Count; j++) row.Add(items[j]);
                rows.Add(row);
            }
            ItemsSource = rows;
        }

        View CreateColumn(object item)
        {
            var content = flowColumnTemplate?.CreateContent();
            var view = content is ViewCell cell ? cell.View : content as View;
            if (view == null) view = new ContentView();
            if (content is ViewCell viewCell) viewCell.View = null;
            view.BindingContext = item;
            return view;
        }

        // One row: a Grid with a column for each of FlowColumnCount, one cell per item.
        class RowCell : ViewCell
        {
            readonly FlowListView owner;

            public RowCell(FlowListView owner)
            {
                this.owner = owner;
            }

            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();
                var grid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
                for (int i = 0; i < owner.flowColumnCount; i++)
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                if (BindingContext is IList row)
                {
                    for (int i = 0; i < row.Count; i++)
                        grid.Children.Add(owner.CreateColumn(row[i]), i, 0);
                }
                View = grid;
            }
        }
    }
}
