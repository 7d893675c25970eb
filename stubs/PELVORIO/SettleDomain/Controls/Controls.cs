// Stand-in for the client's controls (PELVORIO.Plugins.SettleDomain.BusinControls, .Controls) and its money
// type converter (PELVORIO.Plugins.SettleDomain.Converter.BusinessConverter), in their plainest form.
using PELVORIO.Plugins.SettleDomain.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PELVORIO.Plugins.SettleDomain.BusinControls
{
    /// <summary>
    /// A step's own screen; the client sets its DataContext to the flow.
    /// </summary>
    public class FlowPlugin : UserControl
    {
    }
}

namespace PELVORIO.Plugins.SettleDomain.Controls
{
    /// <summary>
    /// A grid whose columns are built from AppendColumns, after those declared in XAML; the
    /// templates they name are the client's (Themes/FlowTemplates.xaml).
    /// </summary>
    public class FlowDG : DataGrid
    {
        public static readonly DependencyProperty AppendColumnsProperty = DependencyProperty.Register(nameof(AppendColumns), typeof(IEnumerable<AppendColumn>), typeof(FlowDG),
            new PropertyMetadata(null, (d, e) => ((FlowDG)d).BuildColumns()));

        private readonly List<DataGridColumn> builtColumns = new List<DataGridColumn>();

        public FlowDG()
        {
            AutoGenerateColumns = false;
            CanUserAddRows = false;
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/PELVORIO.Plugins.SettleDomain;component/Themes/FlowTemplates.xaml") });
        }

        public IEnumerable<AppendColumn> AppendColumns
        {
            get { return (IEnumerable<AppendColumn>)GetValue(AppendColumnsProperty); }
            set { SetValue(AppendColumnsProperty, value); }
        }

        private void BuildColumns()
        {
            foreach (var column in builtColumns)
            {
                Columns.Remove(column);
            }
            builtColumns.Clear();
            foreach (var append in (AppendColumns ?? new AppendColumn[0]).OrderBy(c => c.Ordinal))
            {
                DataGridColumn column;
                if (!string.IsNullOrEmpty(append.CellTempKey))
                {
                    column = new DataGridTemplateColumn { CellTemplate = (DataTemplate)FindResource(append.CellTempKey) };
                }
                else
                {
                    var style = new Style(typeof(TextBlock));
                    style.Setters.Add(new Setter(HorizontalAlignmentProperty, append.ColumnAlign == ColumnAlign.right ? HorizontalAlignment.Right : append.ColumnAlign == ColumnAlign.center ? HorizontalAlignment.Center : HorizontalAlignment.Left));
                    column = new DataGridTextColumn
                    {
                        Binding = new Binding(append.BindingField) { StringFormat = append.StringFormat, Converter = append.Converter as IValueConverter },
                        ElementStyle = style
                    };
                }
                column.Header = append.Header;
                if (!string.IsNullOrEmpty(append.HeaderTempKey))
                {
                    column.HeaderTemplate = (DataTemplate)FindResource(append.HeaderTempKey);
                }
                column.SortMemberPath = append.SortMemberPath ?? append.BindingField;
                column.CanUserSort = !string.IsNullOrEmpty(column.SortMemberPath);
                Columns.Add(column);
                builtColumns.Add(column);
            }
        }
    }
}

namespace PELVORIO.Plugins.SettleDomain.Converter.BusinessConverter
{
    /// <summary>
    /// Money type code to its caption, from the money type lookup.
    /// </summary>
    public class MoneyTypeConverter : IValueConverter
    {
        public const string MoneyTypeDictId = "1101";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Tools.GetDictEntry("", MoneyTypeDictId).FirstOrDefault(i => i.SubEntry == value?.ToString())?.DictPrompt ?? value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
