using System;
using System.IO;
using Stubs;
using Xunit;

// The app keeps its state in statics, as on the phone: one app runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CNBus.Tests
{
    // Starts the app on the stand-in phone as `dotnet run --project src` does, on a user's actions.
    static class Phone
    {
        // The data folder of a new user of the app.
        public static string NewUser()
        {
            return Path.Combine(Path.GetTempPath(), "cnbus-test-" + Guid.NewGuid());
        }

        // What the screen showed; the app must end without an unhandled exception.
        public static string Run(string user, params string[] actions)
        {
            StringWriter screen = new StringWriter();
            int code = PhoneHost.Run(typeof(App), new StringReader(string.Join("\n", actions)), screen, user);
            Assert.True(code == 0, screen.ToString());
            return screen.ToString();
        }
    }
}
