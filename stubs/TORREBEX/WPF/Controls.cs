// Stand-in for the host library's controls (TORREBEX.WPF.Controls), in their plainest form.
using System;
using System.Windows;
using System.Windows.Controls;

namespace TORREBEX.WPF.Controls
{
    /// <summary>
    /// HsWindow and HsTabControl add nothing to Window and TabControl. HsPagination is a code-built
    /// pager showing "page / pages (records)", with pages rounded up from MaxRecordCount over
    /// PageSize (25 records at size 10 give 3) and page 0 shown as 1. ShowException joins message
    /// and detail into one MessageBox text.
    /// </summary>
    public class HsWindow : Window
    {
    }

    public class HsTabControl : TabControl
    {
    }

    /// <summary>
    /// Pager: previous and next buttons around "page / pages"; pages count from 1.
    /// </summary>
    public class HsPagination : ContentControl
    {
        public static readonly DependencyProperty CurrentPageIndexProperty = DependencyProperty.Register(nameof(CurrentPageIndex), typeof(int), typeof(HsPagination),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((HsPagination)d).ShowPage()));
        public static readonly DependencyProperty PageSizeProperty = DependencyProperty.Register(nameof(PageSize), typeof(int), typeof(HsPagination),
            new PropertyMetadata(10, (d, e) => ((HsPagination)d).ShowPage()));
        public static readonly DependencyProperty MaxRecordCountProperty = DependencyProperty.Register(nameof(MaxRecordCount), typeof(int), typeof(HsPagination),
            new PropertyMetadata(0, (d, e) => ((HsPagination)d).ShowPage()));

        private readonly TextBlock pageText = new TextBlock { Margin = new Thickness(8, 0, 8, 0), VerticalAlignment = VerticalAlignment.Center };

        public HsPagination()
        {
            var previous = new Button { Content = "上一页" };
            previous.Click += (s, e) => { if (CurrentPageIndex > 1) CurrentPageIndex--; };
            var next = new Button { Content = "下一页" };
            next.Click += (s, e) => { if (Math.Max(CurrentPageIndex, 1) < PageCount) CurrentPageIndex = Math.Max(CurrentPageIndex, 1) + 1; };
            var panel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            panel.Children.Add(previous);
            panel.Children.Add(pageText);
            panel.Children.Add(next);
            Content = panel;
            ShowPage();
        }

        public int CurrentPageIndex
        {
            get { return (int)GetValue(CurrentPageIndexProperty); }
            set { SetValue(CurrentPageIndexProperty, value); }
        }

        public int PageSize
        {
            get { return (int)GetValue(PageSizeProperty); }
            set { SetValue(PageSizeProperty, value); }
        }

        public int MaxRecordCount
        {
            get { return (int)GetValue(MaxRecordCountProperty); }
            set { SetValue(MaxRecordCountProperty, value); }
        }

        private int PageCount
        {
            get { return PageSize > 0 ? (MaxRecordCount + PageSize - 1) / PageSize : 0; }
        }

        private void ShowPage()
        {
            pageText.Text = $"{Math.Max(CurrentPageIndex, 1)} / {Math.Max(PageCount, 1)}  ({MaxRecordCount})";
        }
    }

    public static class HsMessageBox
    {
        public static MessageBoxResult ShowException(Window owner, string message, string detail, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            string text = message + Environment.NewLine + detail;
            return owner == null ? MessageBox.Show(text, caption, button, icon, defaultResult) : MessageBox.Show(owner, text, caption, button, icon, defaultResult);
        }
    }
}
