/*
 * Defines an ad source that takes a request for an ad and reports the result through success and
 * failure events.
 */
using Analytics;

namespace Adman
{
    public delegate void OnSuccessDelegate(AdmanData data);
    public delegate void OnErrorDelegate(string msg);

    public interface IAdmanSource
    {
        void Request(AdmanId id, UserId userId, string preview);
        event OnSuccessDelegate OnSuccess;
        event OnErrorDelegate OnFail;
    }
}
