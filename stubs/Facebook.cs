// Stand-in for the Facebook SDK for Unity (Facebook.Unity): FB.ShareLink answers at once through its callback,
// as shared unless a test sets FB.shareCancelled.
using System;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        bool Cancelled { get; }
    }

    public interface IShareResult : IResult
    {
    }

    public static class FB
    {
        // Not the SDK's: true makes the share dialog answer cancelled.
        public static bool shareCancelled;

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            if (callback != null)
            {
                callback(new ShareResult(shareCancelled));
            }
        }

        class ShareResult : IShareResult
        {
            public ShareResult(bool cancelled)
            {
                Cancelled = cancelled;
            }

            public bool Cancelled { get; private set; }
        }
    }
}
