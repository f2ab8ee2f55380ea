/*
 * Covers start-up and account flows: setting the API endpoint on first start, refused and accepted
 * sign-ins with the SMS code, the main page's tiles, logging out, and later starts with a stored
 * token. AppRun's arguments choose the state it starts in. user: null starts signed out,
 * withEndpoint: false also leaves the endpoint unset, and no arguments start signed in. Besides
 * screen text, the tests check what ApplicationStore keeps after each step.
 */
using Calvavik.Tiltak.Mobile.Helpers;
using Xunit;

namespace Calvavik.Tiltak.Tests
{
    /// <summary>First start, setup, sign-in with two-factor code, main menu and log out.</summary>
    public class SignInJobTests
    {
        [Fact]
        public void FirstStartSetsUpTheAddressFromTheScanner()
        {
            using var run = new AppRun(user: null, withEndpoint: false);
            Assert.Contains("== Konfigurasjon ==", run.Screen);

            // An address that can't be reached is refused with an alert and nothing is stored, so
            // the endpoint reads empty; null is counted as empty.
            run.Type("Skriv inn", "http://127.0.0.1:1/api");
            Assert.Contains("alert: Api-endepunkt ugyldig", run.Tap("Lagre og fortsett"));
            run.Do("answer Ok");
            Assert.Equal("", ApplicationStore.Endpoint ?? "");

            // The scanner takes the camera's view as typed text. Scanning fills the address field,
            // and saving stores the address and opens the login page.
            Assert.Contains("Scan QR-kode", run.Tap("(FASCamera)"));
            run.Type("Hva kameraet ser", AppRun.ApiBase);
            Assert.Contains(AppRun.ApiBase, run.Tap("Skann"));
            Assert.Contains("Brukernavn", run.Tap("Lagre og fortsett"));
            Assert.Equal(AppRun.ApiBase, ApplicationStore.Endpoint);
        }

        [Theory]
        [InlineData("ola", "wrong", "Feil brukernavn eller passord")]
        [InlineData("locked", "locked123", "Bruker er låst")]
        [InlineData("suspended", "suspended123", "Bruker er suspendert")]
        public void SignInRefusesWhatTheServerRefuses(string user, string password, string message)
        {
            using var run = new AppRun(user: null);
            run.Type("Brukernavn", user);
            run.Type("Passord", password);
            Assert.Contains(message, run.Tap("Logg inn"));
            // A refused sign-in must not move on to the code prompt.
            Assert.DoesNotContain("Skriv inn kode", run.Screen);
        }

        [Fact]
        public void SignInWithTheSmsCodeOpensTheMainPage()
        {
            using var run = new AppRun(user: null);
            run.Type("Brukernavn", "ola");
            run.Type("Passord", "ola123");
            Assert.Contains("Skriv inn kode mottatt på sms", run.Tap("Logg inn"));
            // The username is stored as soon as the password is accepted, before any code is
            // entered.
            Assert.Equal("ola", ApplicationStore.Get(Constants.USERNAME_IDENTIFIER));

            run.Type("Skriv inn kode", "000000x");
            Assert.Contains("Feil kode, vennligst prøv igjen", run.Tap("Verifiser pålogging"));

            // SmsCode gives the right code for the user. Success opens the main page and stores a
            // token and an actor whose ActorId matches CurrentActorId.
            run.Type("Skriv inn kode", AppRun.SmsCode("ola"));
            Assert.Contains("Jobbsøkere", run.Tap("Verifiser pålogging"));
            Assert.False(string.IsNullOrEmpty(ApplicationStore.Token));
            Assert.NotNull(ApplicationStore.CurrentActor);
            Assert.Equal(ApplicationStore.CurrentActor.ActorId, ApplicationStore.CurrentActorId);
        }

        [Fact]
        public void MainPageOpensEachPartAndTheSettings()
        {
            using var run = new AppRun();
            Assert.Contains("Firmaregister", run.Tap("(FABuilding)"));
            run.Do("back");
            Assert.Contains("Mine jobbsøkere", run.Tap("(FASUsers)"));
            run.Do("back");
            Assert.Contains("Oppgaver", run.Tap("(FASTasks)"));
            run.Do("back");
            // The settings tile reopens setup with the stored address, and saving returns to the
            // main page.
            var setup = run.Tap("(FASCog)");
            Assert.Contains("== Konfigurasjon ==", setup);
            Assert.Contains(AppRun.ApiBase, setup);
            Assert.Contains("Innstillinger", run.Tap("Lagre og fortsett"));
        }

        [Fact]
        public void LogOutAsksAndLeavesOnlyTheLoginPage()
        {
            using var run = new AppRun();
            Assert.Contains("Er du sikker på at du vil logge ut?", run.Tap("(FASSignOutAlt)"));
            // Answering Nei keeps the session and its token.
            Assert.Contains("Innstillinger", run.Do("answer Nei"));
            Assert.False(string.IsNullOrEmpty(ApplicationStore.Token));

            run.Tap("(FASSignOutAlt)");
            // Answering Ja clears the token and shows the login page with the username already
            // filled in; going back from there closes the app.
            var login = run.Do("answer Ja");
            Assert.Contains("entry: ola", login);
            Assert.True(string.IsNullOrEmpty(ApplicationStore.Token));
            run.Do("back");
            Assert.True(run.Phone.Closed);
        }

        [Fact]
        public void LaterStartsCheckTheStoredToken()
        {
            using (var run = new AppRun())
            {
                Assert.Contains("Innstillinger", run.Screen);
            }
            using (var run = new AppRun())
            {
                // Only the stored token differs from the first start, so restarting the phone with
                // it must land on the login page.
                ApplicationStore.Token = "not-a-token-the-server-gave";
                run.Phone.Dispose();
                run.Phone = Calvavik.Tiltak.StandIn.Phone.Start();
                Assert.Contains("Brukernavn", run.Screen);
            }
            using (var run = new AppRun(user: null))
            {
                Assert.Contains("Brukernavn", run.Screen);
            }
        }
    }
}
