namespace QUARENEX.Business
{
	public class UserTool
	{
		public UserTool()
		{
		}

		public int ToolId { get; set;}
		public bool IsUnlocked { get; set;}
		public bool IsNew { get; set;}

		// not saved: filled by UserService
		public Tool Tool { get; set;}
	}
}
