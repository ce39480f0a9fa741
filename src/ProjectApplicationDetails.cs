/*
 * Supplies this game's application settings as a subclass of Melsatra.ApplicationDetails. It keeps
 * one instance in the base class's CurrentDetails and fills the version, skin, iOS name and cheat
 * switch in its constructor.
 */
namespace QUARENEX
{
    public class ProjectApplicationDetails : Melsatra.ApplicationDetails
    {
        /// <summary>
        /// The same object as ApplicationDetails.CurrentDetails, made on the first read.
        /// </summary>
        public new static ProjectApplicationDetails CurrentDetails
        {
            get
            {
                if (Melsatra.ApplicationDetails.CurrentDetails == null)
                    Melsatra.ApplicationDetails.CurrentDetails = new ProjectApplicationDetails();
                // If the base CurrentDetails already holds a different ApplicationDetails type,
                // this cast throws InvalidCastException.
                return (ProjectApplicationDetails)Melsatra.ApplicationDetails.CurrentDetails;
            }
        }

        public bool EnableFirstOpenStats { get; } = true;
        public string DefaultAdZoneKey { get; } = "DefaultZone";

        public ProjectApplicationDetails()
        {
            ApplicationVersion = "1.9.0";
            SkinName = "QUARENEX";
            IosInfo.ApplicationName = "QUARENEX";
            EnableCheat = false;
        }
    }
}
