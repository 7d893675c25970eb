// Stand-in for the client's pre-start check view model (PELVORIO.Plugins.SettleDomain.ViewModel).
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace PELVORIO.Plugins.SettleDomain.ViewModel
{
    public class CheckFlowViewModel : BaseNotifyPropertyChanged
    {
        protected FlowModel flowModel;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public CheckFlowViewModel(FlowModel flowModel)
        {
            this.flowModel = flowModel;
            IsContinue = true;
        }

        /// <summary>
        /// The start data the check ran on.
        /// </summary>
        public string StartInfo { get; set; }

        public IEnumerable CheckFlowModels
        {
            get { return GetValue(() => CheckFlowModels); }
            set { SetValue(() => CheckFlowModels, value); }
        }

        /// <summary>
        /// Whether the step may start after the check.
        /// </summary>
        public bool IsContinue
        {
            get { return GetValue(() => IsContinue); }
            set { SetValue(() => IsContinue, value); }
        }

        public virtual void DealCheckInfo(IEnumerable<CheckFlowModel> checkFlowModels)
        {
            CheckFlowModels = checkFlowModels;
        }

        /// <summary>
        /// The value kept under the property's name, or the type's default.
        /// </summary>
        public T GetValue<T>(Expression<Func<T>> property)
        {
            return values.TryGetValue(((MemberExpression)property.Body).Member.Name, out object value) ? (T)value : default(T);
        }

        public void SetValue<T>(Expression<Func<T>> property, T value)
        {
            string name = ((MemberExpression)property.Body).Member.Name;
            values[name] = value;
            OnPropertyChanged(name);
        }
    }
}
