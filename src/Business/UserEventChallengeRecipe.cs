using System.ComponentModel;

namespace QUARENEX.Business
{
	/// <summary>
	/// EventChallengeRecipeId 0 = no challenge in this slot; TagId and ToolType are the drawn requirement, RecipeId the cooked recipe.
	/// </summary>
	public class UserEventChallengeRecipe : INotifyPropertyChanged
	{
		public UserEventChallengeRecipe()
		{
		}

		public event PropertyChangedEventHandler PropertyChanged;
		public int Slot { get; set;}
		public int EventChallengeRecipeId { get; set;}
		public int RecipeId { get; set;}
		public int TagId { get; set;}
		public string ToolType { get; set;}
		public bool Shiny { get; set;}
		private bool _Completed;
		public bool Completed
		{
			get { return _Completed; }
			set { if (_Completed == value) return; _Completed = value; this.RaisePropertyChanged("Completed", PropertyChanged); }
		}

		// not saved: filled by UserService, no UI event
		public EventChallengeRecipe EventChallengeRecipe { get; set;}
	}
}
