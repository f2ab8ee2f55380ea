using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Calvavik.Tiltak.Mobile.Dto;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Calvavik.Tiltak.StandIn;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Calvavik.Tiltak.Tests
{
    /// <summary>
    /// The app on the phone stand-in against the API stand-in on a free loopback port (one server
    /// for the test run, one fresh app start for each test), driven by the phone's own commands.
    /// </summary>
    public sealed class AppRun : IDisposable
    {
        private static readonly Lazy<(WebApplication App, string Base)> Server = new Lazy<(WebApplication, string)>(() =>
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var app = Api.Program.Build(new[] { "--urls", $"http://127.0.0.1:{port}" });
            app.StartAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("CALVAVIK_BRREG_API", $"http://127.0.0.1:{port}/enhetsregisteret/api");
            return (app, $"http://127.0.0.1:{port}/api");
        });

        public static string ApiBase => Server.Value.Base;

        public Phone Phone { get; set; }

        /// <summary>
        /// Clears what the app stores; with a user, signs that user in through the app's own
        /// services as the login pages do, then starts the app.
        /// </summary>
        public AppRun(string user = "ola", string password = null, bool withEndpoint = true)
        {
            ApplicationStore.Endpoint = withEndpoint ? ApiBase : null;
            ApplicationStore.Token = null;
            ApplicationStore.CurrentActor = null;
            ApplicationStore.CurrentActorId = null;
            ApplicationStore.Set(Constants.USERNAME_IDENTIFIER, null);
            if (user != null)
            {
                SignIn(user, password ?? user + "123");
            }
            Phone = Phone.Start();
        }

        public static void SignIn(string user, string password)
        {
            var auth = new AuthenticationService();
            var login = new LoginDto { UserName = user, Password = password };
            Assert.True(auth.ValidateCredentials(login).GetAwaiter().GetResult().Success);
            login.TwoFactorCode = SmsCode(user);
            Assert.True(auth.Login(login).GetAwaiter().GetResult());
            ApplicationStore.Set(Constants.USERNAME_IDENTIFIER, user);
            ApplicationStore.CurrentActor = new ActorService(null).GetCurrentActor().GetAwaiter().GetResult();
        }

        public static string SmsCode(string user) => Api.Program.LastSmsCode(Server.Value.App, user);

        public string Screen => Phone.Screen;

        public string Do(string command)
        {
            var screen = Phone.Do(command);
            Assert.False(screen.StartsWith("error:"), screen);
            return screen;
        }

        public string Tap(string text) => Do($"tap {Phone.Find(text)}");

        /// <summary>Types into the first target shown after the line holding the label.</summary>
        public string Type(string label, string text) => Do($"type {After(label)} {text}");

        public string Pick(string label, string choice) => Do($"pick {After(label)} {choice}");

        /// <summary>The number of the first target on or after the first line that holds the text.</summary>
        public int After(string text)
        {
            var lines = Screen.Split('\n');
            var start = Array.FindIndex(lines, l => l.Contains(text));
            Assert.True(start >= 0, $"'{text}' not on the screen:\n{Screen}");
            var target = lines.Skip(start).Select(l => Regex.Match(l, @"^\s*\[(\d+)\]")).First(m => m.Success);
            return int.Parse(target.Groups[1].Value);
        }

        /// <summary>The row count the screen gives for its (first) list.</summary>
        public static int Rows(string screen) => int.Parse(Regex.Match(screen, @"list: (\d+) rows").Groups[1].Value);

        public void Dispose()
        {
            Phone?.Dispose();
            Assert.Empty(Phone?.Errors ?? new System.Collections.Generic.List<string>());
        }
    }
}
