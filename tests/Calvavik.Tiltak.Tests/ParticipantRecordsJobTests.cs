/*
 * Drives the app through AppRun into one job seeker's portal tiles for hours, absence and journal,
 * and asserts on the screen text that each action returns. Each test starts its own run with Open,
 * which taps from the main page to the chosen tile, and disposes that run at the end. The tests
 * cover the list filters, adding and editing records, and the alert shown when required fields are
 * empty. One absence test also reads the stored records back through GenericRestService to check
 * the count of calendar days.
 */
using System;
using System.Linq;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Xunit;

namespace Calvavik.Tiltak.Tests
{
    /// <summary>A job seeker's hours, absence and journal, from the portal.</summary>
    public class ParticipantRecordsJobTests
    {
        /// <summary>
        /// Read once when the class is first used, and every expected date below is built from it.
        /// </summary>
        private static readonly DateTime Today = DateTime.Today;


        /// <summary>Signs in and opens a tile of Ahmed Khan's portal.</summary>
        private static AppRun Open(string tile)
        {
            // The caller owns the returned run and must dispose it; every test here does so with
            // using.
            var run = new AppRun();
            // The taps must come in this order, since each one needs the screen that the tap
            // before it opened: the users tile, then the job seeker's row, then the tile asked
            // for.
            run.Tap("(FASUsers)");
            run.Tap("Ahmed Khan");
            run.Tap(tile);
            return run;
        }

        [Fact]
        public void HoursFollowTheFilterPageByScrollingAndAreAddedAndEdited()
        {
            using var run = Open("Timer");
            // Three days before the 1st always falls in the previous month (1 March gives 26 or 27
            // February), so that 6-hour row should appear only under the last-month filter.
            var first = new DateTime(Today.Year, Today.Month, 1);
            var lastMonth = first.AddDays(-3).ToString("dd.MM.yy") + " | Arbeidstrening | 6";
            var month = run.Screen;
            Assert.Contains(first.ToString("dd.MM.yy") + " | Arbeidstrening | 4", month);
            Assert.DoesNotContain(lastMonth, month);
            var previous = run.Pick("Velg filter", "Forrige mnd.");
            Assert.Contains(lastMonth, previous);
            Assert.DoesNotContain(first.ToString("dd.MM.yy"), previous);
            var year = AppRun.Rows(run.Pick("Velg filter", "I år"));
            // Scrolling the list, found by the number After gives for "list:", must load more rows
            // than the year view first showed; the screen is passed as the failure message.
            Assert.True(AppRun.Rows(run.Do($"scroll {run.After("list:")}")) > year, run.Screen);

            // The view goes back to the current month so that the entry saved for today shows in
            // the list Lagre returns.
            run.Pick("Velg filter", "Denne mnd.");
            Assert.Contains("== Timeregistrering ==", run.Tap("plus_math.png"));
            run.Type("Timeregistrering", "1.25");
            run.Pick("Timeart", "Kurs");
            run.Type("Kommentar", "Kurs i truck");
            Assert.Contains(Today.ToString("dd.MM.yy") + " | Kurs | 1.25", run.Tap("Lagre"));

            // Tapping the row reopens the form with its saved comment; saving new hours must
            // replace the row, not add a second one.
            Assert.Contains("editor: Kurs i truck", run.Tap("Kurs | 1.25"));
            run.Type("Timeregistrering", "1.75");
            var saved = run.Tap("Lagre");
            Assert.Contains(Today.ToString("dd.MM.yy") + " | Kurs | 1.75", saved);
            Assert.DoesNotContain("Kurs | 1.25", saved);
        }

        [Fact]
        public void HoursWithoutHoursOrTypeAreRefused()
        {
            using var run = Open("Timer");
            run.Tap("plus_math.png");
            var refused = run.Tap("Lagre");
            // An empty form gets one alert that names both missing fields, and answering Ok leaves
            // the form open.
            Assert.Contains("-- alert: Krav om utfylling --\nFeil i felter: antall timer, timeart", refused);
            Assert.Contains("== Timeregistrering ==", run.Do("answer Ok"));
        }

        [Fact]
        public void AbsenceFollowsTheYearFilterAndIsAddedAndEdited()
        {
            using var run = Open("Fravær");
            // The default view is this year; last year's filter shows a different record and hides
            // this one.
            Assert.Contains("Sykemelding | 31.01 | 13.02", run.Screen);
            var lastYear = run.Pick("Velg filter", "Forrige år");
            Assert.Contains("Egenmelding | 22.11 | 24.11", lastYear);
            Assert.DoesNotContain("Sykemelding", lastYear);
            run.Pick("Velg filter", "I år");

            run.Tap("plus_math.png");
            run.Pick("Fraværstype", "Permisjon");
            // Start and Slutt each give a date picker at After and a time picker at After + 1.
            run.Do($"date {run.After("Start")} {Today.Year}-01-11");
            run.Do($"time {run.After("Start") + 1} 15:00");
            run.Do($"date {run.After("Slutt")} {Today.Year}-01-12");
            run.Do($"time {run.After("Slutt") + 1} 08:30");
            run.Type("Fraværsprosent", "50");
            Assert.Contains("Permisjon | 11.01 | 12.01", run.Tap("Lagre"));
            // Reads every absence back with a page size of 1000 and finds the new one by its
            // start; from the 11th at 15:00 to the 12th at 08:30 it must count 2 calendar days,
            // though less than a full day passes.
            var absences = new GenericRestService<AbsenceAbsence>(null).Get(new ListPaginationMetadata { PageSize = 1000 }).GetAwaiter().GetResult();
            Assert.Equal(2, absences.Single(a => a.StartDateTime == new DateTime(Today.Year, 1, 11, 15, 0, 0)).CalendarDays);

            var reopened = run.Tap("Permisjon | 11.01");
            foreach (var shown in new[] { "entry: 50", "time: 08:30", "time: 15:00" })
                Assert.Contains(shown, reopened);
            run.Type("Fraværsprosent", "40");
            // Flips the Legemelding switch so the saved record is expected to show it on.
            run.Do($"toggle {run.After("Legemelding")}");
            run.Tap("Lagre");
            var saved = run.Tap("Permisjon | 11.01");
            Assert.Contains("entry: 40", saved);
            Assert.Contains("Legemelding\n[8] switch: on", saved);
        }

        [Theory]
        [InlineData(null, "100", 0, "fraværstype")]
        [InlineData("Ferie", "0", 0, "fraværsprosent")]
        [InlineData("Ferie", "100", -1, "slutt kan ikke være før start")]
        public void AbsenceChecksRefuseAWrongForm(string type, string percent, int endDays, string error)
        {
            using var run = Open("Fravær");
            run.Tap("plus_math.png");
            if (type != null) run.Pick("Fraværstype", type);
            run.Type("Fraværsprosent", percent);
            // The end date is set even when endDays is 0, so that only the rule under test fails.
            run.Do($"date {run.After("Slutt")} {Today.AddDays(endDays):yyyy-MM-dd}");
            Assert.Contains("-- alert: Krav om utfylling --\nFeil i felter: " + error + "\n", run.Tap("Lagre"));
            Assert.Contains("Fraværsprosent", run.Do("answer Ok"));
        }

        [Fact]
        public void JournalShowsEntriesLockedWithoutEditAndAddsAndEditsAnEntry()
        {
            using var run = Open("Journal");
            // An entry made by someone else opens read-only, with no Edit button.
            var locked = run.Tap("Kartleggingssamtale");
            foreach (var row in new[] { "Samtale", "Kartlegging", "Kari Hansen", "gjennomgått status og videre plan." })
                Assert.Contains(row, locked);
            Assert.DoesNotContain("Edit", locked);
            run.Do("back");

            // A random 8-character suffix makes the headline unique, so tapping and asserting by
            // it finds only the entry made here.
            var headline = "Møte " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Contains("Journaltype", run.Tap("plus_math.png"));
            run.Pick("Journaltype", "Notat");
            run.Pick("Kapittel", "Avslutning");
            run.Type("Overskrift", headline);
            run.Type("Kommentar", "Avtalt ny plan");
            Assert.Contains($"{Today:dd.MM.yy} | Notat | {headline}", run.Tap("Lagre"));

            var details = run.Tap(headline);
            foreach (var row in new[] { $"== {headline} ==", "[2] Edit", "Notat", Today.ToString("dd.MM.yy"), "Avslutning", "Ola Nordmann", "Avtalt ny plan" })
                Assert.Contains(row, details);
            // Edit opens the form already filled with the current headline.
            Assert.Contains($"entry: {headline}", run.Tap("Edit"));
            run.Type("Overskrift", headline + " endret");
            Assert.Contains($"== {headline} endret ==", run.Tap("Lagre"));
            // Going back from the details shows the list with the changed headline.
            Assert.Contains($"Notat | {headline} endret", run.Do("back"));
        }

        [Fact]
        public void JournalWithoutTypeOrHeadlineIsRefused()
        {
            using var run = Open("Journal");
            run.Tap("plus_math.png");
            // Both required fields are named in one alert, and Ok keeps the form open.
            Assert.Contains("-- alert: Krav om utfylling --\nFeil i felter: journaltype, overskrift", run.Tap("Lagre"));
            Assert.Contains("Overskrift", run.Do("answer Ok"));
        }
    }
}
