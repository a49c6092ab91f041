namespace DRALAVO.Mims.Common.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;

    /// <summary>
    /// The DataContract base of the configuration classes: raises PropertyChanged when a property
    /// set through <see cref="Set{T}"/> really changes.
    /// </summary>
    [DataContract]
    public abstract class ObservableConfiguration : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool Set<T>(Expression<Func<T>> property, ref T field, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(field, newValue))
            {
                return false;
            }

            field = newValue;
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
            return true;
        }
    }
}
