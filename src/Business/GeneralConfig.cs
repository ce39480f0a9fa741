/*
 * A named float setting: ConfigName with ConfigValue, under an id.
 */
namespace QUARENEX.Business
{
	public class GeneralConfig
	{
		public GeneralConfig()
		{
		}

		public int GeneralConfigId { get; set;}
		public string ConfigName { get; set;}
		public float ConfigValue { get; set;}
	}
}
