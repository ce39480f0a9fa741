// Stand-in for Melsatra's property subscriptions: calls a handler when one property of an INotifyPropertyChanged changes.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Melsatra
{
    public static class PropertyWeakSubscription
    {
        public static IDisposable Subscribe<TSource, TProperty>(TSource source, Expression<Func<TProperty>> property, Action handler)
            where TSource : INotifyPropertyChanged
        {
            return Subscribe(source, property, _ => handler(), null);
        }

        /// <summary>
        /// The handler gets <paramref name="parameter"/> each time the property named by the
        /// lambda's body changes. Disposing the result unsubscribes.
        /// </summary>
        public static IDisposable Subscribe<TSource, TProperty>(TSource source, Expression<Func<TProperty>> property, Action<object> handler, object parameter)
            where TSource : INotifyPropertyChanged
        {
            var name = ((MemberExpression)property.Body).Member.Name;
            PropertyChangedEventHandler onChanged = (sender, e) =>
            {
                if (e.PropertyName == name) handler(parameter);
            };
            source.PropertyChanged += onChanged;
            return new Subscription(() => source.PropertyChanged -= onChanged);
        }

        sealed class Subscription : IDisposable
        {
            Action _unsubscribe;
            public Subscription(Action unsubscribe) => _unsubscribe = unsubscribe;
            public void Dispose()
            {
                _unsubscribe?.Invoke();
                _unsubscribe = null;
            }
        }
    }
}
