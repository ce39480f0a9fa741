// Stand-in for the Facebook service: no Facebook account is linked.
namespace QUARENEX.Services
{
    public class QUARENEXFacebookService
    {
        public string GetFbId() => "";

        public void ResetInvite() { }
    }
}
