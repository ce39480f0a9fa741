/*
 * Chef challenge slot state. RecipeId, Shiny, Completed, ShowHintRemainTime and Recipe raise
 * PropertyChanged on every set, with no check for an unchanged value. Slot, Served, ServedStep,
 * LastUpdateTime and ChefChallengeRecipe are plain properties.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 
using System.ComponentModel; 

namespace QUARENEX.Business
{
	public class UserChefChallengeRecipe : INotifyPropertyChanged
	{
		public UserChefChallengeRecipe()
		{
		}

		public event PropertyChangedEventHandler PropertyChanged;
		public int Slot { get; set;}
		private int _RecipeId;

		public int RecipeId
		{
			get 
			{
				return _RecipeId;
			}
			set 
			{
				// Unlike the other User classes here, there is no equality guard: setting RecipeId
				// to 5 twice raises two events.
				_RecipeId = value;
				this.RaisePropertyChanged("RecipeId", PropertyChanged);
			}
		}
			
		private bool _Shiny;

		public bool Shiny
		{
			get 
			{
				return _Shiny;
			}
			set 
			{
				_Shiny = value;
				this.RaisePropertyChanged("Shiny", PropertyChanged);
			}
		}
			
		private bool _Completed;

		public bool Completed 
		{
			get 
			{
				return _Completed;
			}
			set 
			{
				_Completed = value;
				this.RaisePropertyChanged("Completed", PropertyChanged);
			}
		}

		/// <summary>
		/// Served and ServedStep change silently, so listeners see only the notifying properties.
		/// </summary>
		public bool Served { get; set;}
		public int ServedStep { get; set;}
		private int _ShowHintRemainTime;

		public int ShowHintRemainTime
		{
			get 
			{
				return _ShowHintRemainTime;
			}
			set 
			{
				_ShowHintRemainTime = value;
				this.RaisePropertyChanged("ShowHintRemainTime", PropertyChanged);
			}
		}

		// no UI event
		public float LastUpdateTime { get; set;}
		public ChefChallengeRecipe ChefChallengeRecipe { get; set;}
		private Recipe _Recipe;

		public Recipe Recipe
		{	
			get 
			{
				return _Recipe;
			}
			set 
			{
				_Recipe = value;
				this.RaisePropertyChanged("Recipe", PropertyChanged);
			}
		}
	}
}
