/*
 * Holds user progress on one achievement. Level, Amount and Achievement raise PropertyChanged
 * through RaisePropertyChanged only when the new value differs. AchievementId, AchievementType and
 * SocialAchievementSubmitted are plain properties that notify no one.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 
using System.ComponentModel; 

namespace QUARENEX.Business
{
	public class UserAchievement : INotifyPropertyChanged
	{
		public UserAchievement()
		{
		}

		public event PropertyChangedEventHandler PropertyChanged;
		public int AchievementId { get; set;}
		public string AchievementType { get; set;}
		private int _Level;

		public int Level
		{
			get 
			{
				return _Level;
			}
 			set 
			{
				// Assigning 3 when Level is already 3 returns here and raises nothing.
				if (_Level == value) return;
				_Level = value;
				// The literal must follow the property name whenever either is renamed.
				this.RaisePropertyChanged("Level", PropertyChanged);
			}
		}
			
		private int _Amount;

		public int Amount
		{
			get 
			{
				return _Amount;
			}
			set 
			{
				if (_Amount == value) return;
				_Amount = value;
				this.RaisePropertyChanged("Amount", PropertyChanged);
			}
		}

		public bool SocialAchievementSubmitted { get; set;}
		private Achievement _Achievement;

		public Achievement Achievement
		{	
			get 
			{
				return _Achievement;
			}
			set 
			{
				if (_Achievement == value) return;
				_Achievement = value;
				this.RaisePropertyChanged("Achievement", PropertyChanged);
			}
		}
	}
}
