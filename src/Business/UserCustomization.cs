/*
 * Customization unlock state. IsUnlocked and IsNew raise PropertyChanged only when they change,
 * while CustomizationId and Customization are plain properties.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 
using System.ComponentModel; 

namespace QUARENEX.Business
{
	public class UserCustomization : INotifyPropertyChanged
	{
		public UserCustomization()
		{
		}

		public event PropertyChangedEventHandler PropertyChanged;
		public int CustomizationId { get; set;}
		private bool _IsUnlocked;

		public bool IsUnlocked
		{
			get 
			{
				return _IsUnlocked;
			}
			set 
			{
				// A bool can only flip, so each effective assignment raises exactly one event and
				// a repeat raises none.
				if (_IsUnlocked == value) return;
				_IsUnlocked = value;
				this.RaisePropertyChanged("IsUnlocked", PropertyChanged);
			}
		}
			
		private bool _IsNew;

		public bool IsNew
		{
			get 
			{
				return _IsNew;
			}
			set 
			{
				if (_IsNew == value) return;
				_IsNew = value;
				this.RaisePropertyChanged("IsNew", PropertyChanged);
			}
		}

		// no UI event
		public Customization Customization { get; set;}
	}
}
