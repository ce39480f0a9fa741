// Stand-in for Melsatra's application settings; the game's subclass fills them in.
namespace Melsatra
{
    public class ApplicationDetails
    {
        public static ApplicationDetails CurrentDetails { get; protected set; }

        public string ApplicationVersion { get; protected set; }
        public string SkinName { get; protected set; }
        public PlatformInfo IosInfo { get; protected set; } = new PlatformInfo();
        public bool EnableCheat { get; protected set; }

        public class PlatformInfo
        {
            public string ApplicationName { get; set; }
        }
    }
}
