// Stand-in for the Xbox LIVE guide (not in MonoGame): it answers unpaid. The game stays a trial,
// nobody signs in, the marketplace sells nothing and the guide is never shown.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public static class Guide
    {
        /// <summary>
        /// Only a test's own call may set it; nothing in the game or this stand-in does.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        public static bool IsVisible
        {
            get { return false; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Console.WriteLine("Guide: sign-in for " + paneCount + " pane(s); nobody signs in.");
        }

        /// <summary>
        /// The box closes at once as if its focused button were chosen.
        /// </summary>
        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine("Guide: " + title + ": " + text + " [" + string.Join(" | ", buttons) + "]");
            var result = new MessageBoxResult(focusButton, state);
            if (callback != null)
                callback(result);
            return result;
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return ((MessageBoxResult)result).Button;
        }

        private class MessageBoxResult : IAsyncResult
        {
            public readonly int? Button;

            public MessageBoxResult(int? button, object state)
            {
                Button = button;
                AsyncState = state;
            }

            public object AsyncState { get; private set; }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }
}
