/*
 * Drives the job-seeker pages: the list with its own/all filter and paging, a seeker's portal and
 * its tiles, the personal-details page with edit, photo and unsaved-changes prompt, and the
 * programme order with internal and external placings. OpenPortal starts a new AppRun and opens a
 * seeker's portal from the list, handing the run to the test, which disposes it. The photo test
 * passes a PNG file to the camera through an environment variable and reads the actor back through
 * ActorService to confirm the server stored the same bytes. The back-without-saving test also
 * reads the actor from the server to show the discarded e-mail never reached it.
 */
using System;
using System.IO;
using System.Linq;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Xunit;

namespace Calvavik.Tiltak.Tests
{
    /// <summary>Job seekers: the list, the portal, personal details with edit and photo, programme order and placings.</summary>
    public class ParticipantJobTests
    {
        /// <summary>
        /// These PNG bytes are written to a temporary file for the camera, and their length is what
        /// the image line must report after saving.
        /// </summary>
        private static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");


        /// <summary>Signs in and opens the portal of a job seeker from "Mine jobbsøkere".</summary>
        private static AppRun OpenPortal(string name)
        {
            // The caller owns the returned run and disposes it with using.
            var run = new AppRun();
            run.Tap("(FASUsers)");
            // The title check fails early if the seeker is not in the list.
            Assert.Contains($"== {name} ==", run.Tap(name));
            return run;
        }

        [Fact]
        public void ListShowsOwnOrAllJobSeekersAndPagesByScrolling()
        {
            using var run = new AppRun();
            // The list opens on the user's own job seekers, so a seeker who belongs to someone
            // else is absent.
            var mine = run.Tap("(FASUsers)");
            Assert.Contains("== Mine jobbsøkere ==", mine);
            Assert.Contains("row: Ahmed Khan | +47 90055 666", mine);
            Assert.DoesNotContain("Julie Karlsen", mine);
            var first = AppRun.Rows(mine);
            // One scroll adds rows.
            var more = AppRun.Rows(run.Do($"scroll {run.After("list:")}"));
            Assert.True(more > first, run.Screen);
            // A second scroll leaves the count unchanged, so no further page exists.
            Assert.Equal(more, AppRun.Rows(run.Do($"scroll {run.After("list:")}")));

            // Switching to "Alle" reloads from the first page, so the count matches the first page
            // of the own list.
            var all = run.Pick("Mine jobbsøkere", "Alle");
            Assert.Contains("row: Julie Karlsen | +47 90955 666", all);
            Assert.Equal(first, AppRun.Rows(all));
            // One scroll of the "Alle" list already goes beyond the own list's full count.
            Assert.True(AppRun.Rows(run.Do($"scroll {run.After("list:")}")) > more, run.Screen);
            Assert.Contains("Personalia", run.Tap("Julie Karlsen"));
        }

        [Fact]
        public void PortalShowsTheJobSeekerWithPictureAndOpensEachTile()
        {
            using var run = OpenPortal("Ahmed Khan");
            var details = run.Tap("Personalia");
            // The image line reports the picture's size in bytes.
            Assert.Contains("image: 70 bytes", details);
            Assert.Contains("ahmed.khan@epost.no", details);
            run.Do("back");
            Assert.Contains("== Ahmed Khan - Tiltak ==", run.Tap("Tiltak"));
            run.Do("back");
            Assert.Contains("== Ahmed Khan - Timer ==", run.Tap("Timer"));
            run.Do("back");
            Assert.Contains("== Fravær ==", run.Tap("Fravær"));
            run.Do("back");
            Assert.Contains("Kartleggingssamtale", run.Tap("Journal"));
            // Back from the journal returns to the portal, titled with the seeker's name.
            Assert.Contains("== Ahmed Khan ==", run.Do("back"));
        }

        [Fact]
        public void PersonaliaShowsDetailsAndPictureAndSavesAnEdit()
        {
            using var run = OpenPortal("Ahmed Khan");
            var details = run.Tap("Personalia");
            foreach (var row in new[] { "+47 90055 666", "51900000", "Storgata 10", "Sandnes", "4306", "Ønsker arbeid innen lager" })
                Assert.Contains(row, details);
            // Tapping the image opens a page with only a Home toolbar and the same picture.
            Assert.Contains("== (untitled) ==\ntoolbar: [1] Home\nimage: 70 bytes", run.Tap("image:"));
            run.Do("back");

            // A random seven-digit tail after "5" gives a new eight-digit number, so the save
            // shows even if an earlier run left another number.
            var phone = "5" + new Random().Next(1000000, 9999999);
            Assert.Contains("== Endre - Ahmed Khan ==", run.Tap("Edit"));
            run.Type("Telefonnummer", phone);
            // Fortsett moves to the address step, where the place is changed.
            run.Tap("Fortsett");
            run.Type("Poststed", "Ganddal");
            var saved = run.Tap("Lagre");
            // The saved phone shows as target 5 on the details page, and the picture survives the
            // edit.
            Assert.Contains($"[5] {phone}", saved);
            Assert.Contains("Ganddal", saved);
            Assert.Contains("image: 70 bytes", saved);
        }

        [Fact]
        public void EditTakesAPhotoThatIsSavedAndShown()
        {
            // The photo gets a unique name in the temp folder, and its path goes into
            // CALVAVIK_CAMERA_PHOTO, where the camera button takes it from.
            var photo = Path.Combine(Path.GetTempPath(), $"calvavik-{Guid.NewGuid():N}.png");
            File.WriteAllBytes(photo, Png);
            Environment.SetEnvironmentVariable("CALVAVIK_CAMERA_PHOTO", photo);
            try
            {
                using var run = OpenPortal("Erik Andersen");
                Assert.Contains("(FAUserCircle)", run.Tap("Personalia"));
                run.Tap("Edit");
                // After the camera tap, the placeholder user icon is gone from the form.
                Assert.DoesNotContain("(FAUserCircle)", run.Tap("(FASCamera)"));
                run.Tap("Fortsett");
                var saved = run.Tap("Lagre");
                Assert.Contains($"image: {Png.Length} bytes", saved);
                Assert.DoesNotContain("(FAUserCircle)", saved);
                Assert.Contains($"image: {Png.Length} bytes", run.Tap("image:"));
                // Reads the actor back with its picture included, so the stored bytes can be
                // compared with the file's.
                var actor = new ActorService(null).Get(305, new Query().AddInclude("ActorPicture")).GetAwaiter().GetResult();
                Assert.Equal(Png, actor.ActorPicture.Picture);
            }
            finally
            {
                // The variable and the file are removed in finally, even when an assert fails, so
                // later tests find no camera, as CameraButtonWithoutACameraSaysSo expects.
                Environment.SetEnvironmentVariable("CALVAVIK_CAMERA_PHOTO", null);
                File.Delete(photo);
            }
        }

        [Fact]
        public void CameraButtonWithoutACameraSaysSo()
        {
            using var run = OpenPortal("Fatima Ali");
            run.Tap("Personalia");
            run.Tap("Edit");
            // With no photo path set, the camera button raises an alert.
            var alert = run.Tap("(FASCamera)");
            Assert.Contains("-- alert: Ingen tilgang til kamera --", alert);
            // After OK the placeholder icon is still shown.
            Assert.Contains("(FAUserCircle)", run.Do("answer OK"));
        }

        [Fact]
        public void BackFromEditAsksOnlyWithUnsavedChanges()
        {
            using var run = OpenPortal("Gunnar Pettersen");
            run.Tap("Personalia");
            run.Tap("Edit");
            // Back from an untouched form returns to the details at once, recognised by the Edit
            // target.
            Assert.Contains("[2] Edit", run.Do("back"));

            run.Tap("Edit");
            run.Type("Epost", "ny@epost.no");
            Assert.Contains("Gå tilbake uten å lagre endringer?", run.Do("back"));
            Assert.Contains("== Endre - Gunnar Pettersen ==", run.Do("answer Nei"));
            run.Do("back");
            // "Ja" discards the typed e-mail, and the details page shows again.
            var details = run.Do("answer Ja");
            Assert.Contains("[2] Edit", details);
            var actor = new ActorService(null).Get(307).GetAwaiter().GetResult();
            // The server still holds the old address, so nothing was saved.
            Assert.Equal("gunnar.pettersen@epost.no", actor.Email);
        }

        [Fact]
        public void TiltakShowsTheOrderAndOpensInternalAndExternalPlacings()
        {
            using var run = OpenPortal("Ahmed Khan");
            var order = run.Tap("Tiltak");
            foreach (var row in new[] { "AFT", "NAV Sandnes", "Eva Saksbehandler", "Ansvarlig\nOla Nordmann" })
                Assert.Contains(row, order);
            // Tapping an internal placing shows its status, area, percentage and stay in days.
            var placing = run.Tap("Kantine");
            foreach (var row in new[] { "== Kantine ==", "Aktiv", "Kari Hansen", "Arbeidsområde\nService", "80%", "Oppholdstid (dager)\n61" })
                Assert.Contains(row, placing);
            run.Do("back");

            // Switching the picker from internal placings to "Utplasseringer" lists the external
            // placings.
            Assert.Contains("Helgeland Renhold AS", run.Pick("Interne plasseringer", "Utplasseringer"));
            // Tapping an external placing shows the employer, contact, share, days, stay and the
            // "Første" flag.
            var external = run.Tap("Andersen Bygg AS");
            foreach (var row in new[] { "== Arbeidstrening ==", "Utplassert hos\nAndersen Bygg AS", "Kontakt (1)\nPer Olsen", "50%", "Dager\n21", "Oppholdstid (dager)\n61", "Første\nNei" })
                Assert.Contains(row, external);
        }
    }
}
