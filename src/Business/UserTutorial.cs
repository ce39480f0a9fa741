namespace QUARENEX.Business
{
	/// <summary>
	/// ActionType is empty, "Started" or "Finished".
	/// </summary>
	public class UserTutorial
	{
		public UserTutorial()
		{
		}

		public string TutorialName { get; set;}
		public string ActionType { get; set;}
		public int Order { get; set;}
	}
}
