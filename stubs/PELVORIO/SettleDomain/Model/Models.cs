// Stand-in for the client's shared model types (PELVORIO.Plugins.SettleDomain.Model).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PELVORIO.Plugins.SettleDomain.Model
{
    /// <summary>
    /// Plain model types: key-value pairs, task results carrying an error flag and error text, a
    /// base class whose OnPropertyChanged raises PropertyChanged, checkable and expandable items,
    /// and grid column descriptions with the FieldColumn attribute that marks properties as
    /// columns. CheckedModel raises a change only when the value differs, while
    /// GroupItem.IsExpanded raises one on every set.
    /// </summary>
    public class KeyValue<TKey, TValue>
    {
        public KeyValue(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; }
        public TValue Value { get; }
    }

    public interface ITaskResult
    {
        bool IsError { get; set; }
        string ErrorInfo { get; set; }
    }

    public interface ITaskResult<T> : ITaskResult
    {
        T Result { get; set; }
    }

    public class TaskResult : ITaskResult
    {
        public bool IsError { get; set; }
        public string ErrorInfo { get; set; }
    }

    public class TaskResult<T> : TaskResult, ITaskResult<T>
    {
        public T Result { get; set; }
    }

    public class BaseNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class CheckedModel : BaseNotifyPropertyChanged
    {
        private bool isChecked;

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }
    }

    /// <summary>
    /// A result row that can be adjusted: chosen by IsChecked, with the outcome of its adjustment.
    /// </summary>
    public interface ICheckAdjust
    {
        bool IsChecked { get; set; }
        bool? IsAdjust { get; set; }
        string AdjustInfo { get; set; }
    }

    public enum ColumnAlign
    {
        left,
        center,
        right
    }

    /// <summary>
    /// Marks a property as a result grid column.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FieldColumnAttribute : Attribute
    {
        public string Filed { get; set; }
        public string Header { get; set; }
        public int Ordinal { get; set; }
        public Type Converter { get; set; }
        public string StringFormat { get; set; }
        public ColumnAlign ColumnAlign { get; set; }
    }

    /// <summary>
    /// One grid column: a bound field, or the cell and header templates named by their keys.
    /// </summary>
    public class AppendColumn
    {
        public int Ordinal { get; set; }
        public string Header { get; set; }
        public string BindingField { get; set; }
        public string SortMemberPath { get; set; }
        public string CellTempKey { get; set; }
        public string HeaderTempKey { get; set; }
        public string StringFormat { get; set; }
        /// <summary>
        /// An IValueConverter for the cell, or null.
        /// </summary>
        public object Converter { get; set; }
        public ColumnAlign ColumnAlign { get; set; }
    }

    public class GroupItem<TKey, TItem> : BaseNotifyPropertyChanged
    {
        private bool isExpanded;

        public GroupItem(TKey key, ObservableCollection<TItem> items)
        {
            Key = key;
            Items = items;
        }

        public TKey Key { get; }
        public ObservableCollection<TItem> Items { get; }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                isExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }
    }
}
