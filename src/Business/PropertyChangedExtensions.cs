/*
 * Raises PropertyChanged for a named property, with the object as sender.
 */
using System.Reflection.Emit;
using System.Linq.Expressions;
using System.ComponentModel;

namespace QUARENEX.Business
{
	public static class PropertyChangedExtensions
	{
		public static void RaisePropertyChanged(this INotifyPropertyChanged obj, string propertyName, PropertyChangedEventHandler propertyChanged)
		{
			// Callers pass their own event field, since only the declaring class can invoke an
			// event. Null means no subscribers, and then nothing is raised.
			PropertyChangedEventHandler h = propertyChanged;
			if (h != null)
				h(obj, new PropertyChangedEventArgs(propertyName));
		}
	}
}
