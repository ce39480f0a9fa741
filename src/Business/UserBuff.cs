/*
 * User buff state with change notification on BuffAmount and RemainTime, each raised only when the
 * value changes. BuffId, LastUpdateTime and Buff raise nothing.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 
using System.ComponentModel; 

namespace QUARENEX.Business
{
	public class UserBuff : INotifyPropertyChanged
	{
		public UserBuff()
		{
		}

		public event PropertyChangedEventHandler PropertyChanged;
		public int BuffId { get; set;}
		private float _BuffAmount;

		public float BuffAmount
		{
			get 
			{
				return _BuffAmount;
			}
			set 
			{
				// Float equality is exact, so even a tiny difference raises the event.
				if (_BuffAmount == value) return;
				_BuffAmount = value;
				this.RaisePropertyChanged("BuffAmount", PropertyChanged);
			}
		}
			
		private int _RemainTime;

		public int RemainTime
		{
			get 
			{
				return _RemainTime;
			}
			set 
			{
				if (_RemainTime == value) return;
				_RemainTime = value;
				this.RaisePropertyChanged("RemainTime", PropertyChanged);
			}
		}

		// no UI event
		public float LastUpdateTime { get; set;}
		public Buff Buff { get; set;}
	}
}
