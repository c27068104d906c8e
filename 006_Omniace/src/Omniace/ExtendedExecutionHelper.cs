using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.ExtendedExecution;

namespace Omniace
{
    /// <summary>
    /// ビューアがバックグラウンドでも動き続けられるように、拡張実行セッションを一つ持つ。
    /// </summary>
    public static class ExtendedExecutionHelper
    {
        private static ExtendedExecutionSession session;

        /// <summary>
        /// A session was granted and has not been revoked since.
        /// </summary>
        public static bool IsRunning => session != null;

        /// <summary>
        /// Asks the system for an extended execution session; a denied request leaves no session.
        /// </summary>
        public static async Task<ExtendedExecutionResult> RequestSessionAsync(ExtendedExecutionReason reason)
        {
            ClearSession();
            var newSession = new ExtendedExecutionSession { Reason = reason, Description = "Omniace" };
            newSession.Revoked += Session_Revoked;
            var result = await newSession.RequestExtensionAsync();
            if (result == ExtendedExecutionResult.Allowed)
            {
                session = newSession;
            }
            else
            {
                newSession.Revoked -= Session_Revoked;
                newSession.Dispose();
            }
            return result;
        }

        private static void Session_Revoked(object sender, ExtendedExecutionRevokedEventArgs args)
        {
            ClearSession();
        }

        private static void ClearSession()
        {
            if (session != null)
            {
                session.Revoked -= Session_Revoked;
                session.Dispose();
                session = null;
            }
        }
    }
}
