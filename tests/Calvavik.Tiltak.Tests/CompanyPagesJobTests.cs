/*
 * Opens a company's subpages from its details page and checks contacts, placed participants, job
 * offers and the event log through the app's own commands. Each test starts its own AppRun,
 * reaches the company with OpenCompany from CompanyJobTests, imported statically, and then taps
 * the icon for the subpage. Names typed during a test carry a random suffix from Id, so repeated
 * runs against the same server add rows that can be told apart. Job offers are edited on a company
 * made by NewCompany, so the fixture companies keep their offers.
 */
using System;
using Xunit;
using static Calvavik.Tiltak.Tests.CompanyJobTests;

namespace Calvavik.Tiltak.Tests
{
    /// <summary>A company's pages: contacts, placed participants, job offers and the event log.</summary>
    public class CompanyPagesJobTests
    {
        /// <summary>
        /// Eight hex characters of a new Guid are enough to keep the typed names distinct between
        /// runs.
        /// </summary>
        private static string Id() => Guid.NewGuid().ToString("N").Substring(0, 8);

        [Fact]
        public void ContactsListShowAddAndEdit()
        {
            using var run = new AppRun();
            OpenCompany(run, "Andersen Bygg");
            // The address-book icon opens this company's contacts only, so a contact that belongs
            // elsewhere is absent.
            var contacts = run.Tap("(FARAddressBook)");
            Assert.Contains("row: Per Olsen | Telefon: 51800000, Mobil: +47 40011 222", contacts);
            Assert.DoesNotContain("Anne Berg", contacts);

            var last = "Nilsen" + Id();
            // The plus icon opens an empty contact form titled "Ny".
            Assert.Contains("== Ny ==", run.Tap("plus_math.png"));
            run.Type("Fornavn", "Nina");
            run.Type("Etternavn", last);
            run.Type("Telefonnummer", "51811111");
            // Saving returns to the list, where the new row shows the typed phone number.
            Assert.Contains($"row: Nina {last} | Telefon: 51811111", run.Tap("Lagre"));

            // Tapping the row opens the contact's page, titled with both names.
            Assert.Contains($"== Kontakt - Nina {last} ==", run.Do($"tap {run.After("row: Nina " + last)}"));
            run.Tap("Edit");
            run.Type("Etternavn", last + "-Hansen");
            run.Type("Mobilnummer", "40022333");
            Assert.Contains("40022333", run.Tap("Lagre"));
            // Back shows the list row with both numbers in the "Telefon: ..., Mobil: ..." form.
            Assert.Contains($"row: Nina {last}-Hansen | Telefon: 51811111, Mobil: 40022333", run.Do("back"));
        }

        [Fact]
        public void NewContactNeedsFirstAndLastName()
        {
            using var run = new AppRun();
            OpenCompany(run, "Bakeriet");
            run.Tap("(FARAddressBook)");
            run.Tap("plus_math.png");
            run.Type("Epost", "uten@navn.no");
            // Saving with only an e-mail is refused, and the alert lists both missing name fields
            // in form order.
            var refused = run.Tap("Lagre");
            Assert.Contains("alert: Feil i utfylling", refused);
            Assert.Contains("Feil i felter: fornavn, etternavn\n", refused);
            // Dismissing the alert keeps the new-contact form open.
            Assert.Contains("== Ny ==", run.Do("answer Ok"));
        }

        [Fact]
        public void PlacedParticipantsWithTheirDates()
        {
            using var run = new AppRun();
            OpenCompany(run, "Andersen Bygg");
            var placed = run.Tap("(FASUsers)");
            // The fixture placing runs from 20 days ago to 40 days ahead, and computing both from
            // today lets the test pass on any day; rows print the dates as dd.MM.yy.
            var from = DateTime.Today.AddDays(-20).ToString("dd.MM.yy");
            var to = DateTime.Today.AddDays(40).ToString("dd.MM.yy");
            Assert.Contains($"row: Ahmed Khan | {from} - {to} | Telefon: ", placed);
            Assert.Contains("row: Berit Johansen", placed);
            var details = run.Do($"tap {run.After("row: Ahmed Khan")}");
            Assert.Contains("== Ekstern - Ahmed Khan ==", details);
            Assert.Contains("ahmed.khan@epost.no", details);
        }

        [Fact]
        public void JobOffersTickedAndUntickedShowTheNewSet()
        {
            using var run = new AppRun();
            OpenCompany(run, NewCompany("Tilbud"));
            run.Tap("(FASCogs)");
            run.Tap("Edit");
            // The switch is taken as the target numbered one after the row's own target, which
            // After returns.
            run.Do($"toggle {run.After("row: Kokk") + 1}");
            run.Do($"toggle {run.After("row: Snekker") + 1}");
            // Back leaves edit mode and shows the offers the company now has.
            var offers = run.Do("back");
            Assert.Contains("== Jobbtilbud ==", offers);
            Assert.Contains("row: Kokk", offers);
            Assert.Contains("row: Snekker", offers);

            run.Tap("Edit");
            // Toggling the same row again removes that offer, while the other one stays.
            run.Do($"toggle {run.After("row: Kokk") + 1}");
            offers = run.Do("back");
            Assert.DoesNotContain("Kokk", offers);
            Assert.Contains("row: Snekker", offers);
        }

        [Fact]
        public void EventLogPagesOpensDetailsAndEdits()
        {
            using var run = new AppRun();
            OpenCompany(run, "Vaulen Vaskeri");
            var log = run.Tap("(FACommentAlt)");
            // The log opens with 20 events.
            Assert.Equal(20, AppRun.Rows(log));
            // A scroll adds the one further event.
            Assert.Equal(21, AppRun.Rows(run.Do($"scroll {run.After("list:")}")));

            var date = DateTime.Today.AddDays(-1).ToString("dd.MM.yy");
            // Rows start with their date, so the event dated yesterday is picked by that prefix.
            var details = run.Do($"tap {run.After("row: " + date)}");
            Assert.Contains("Ukentlig kontakt 1", details);
            run.Tap("Edit");
            run.Type("Beskrivelse", "Ringt om ny avtale");
            run.Pick("Hendelsestype", "Besøk");
            // Saving returns to the details page, which shows the new type and description.
            details = run.Tap("Lagre endringer");
            Assert.Contains("Hendelsestype\nBesøk", details);
            Assert.Contains("Ringt om ny avtale", details);
        }

        [Fact]
        public void NewEventWithFollowUpCreatesAToDoForTheUser()
        {
            using var run = new AppRun();
            OpenCompany(run, "Andersen Bygg");
            run.Tap("(FACommentAlt)");
            var text = "Oppfølging " + Id();
            Assert.Contains("== Ny ==", run.Tap("plus_math.png"));
            run.Pick("Hendelsestype", "Telefon");
            // The date command takes yyyy-MM-dd, while rows and details print dd.MM.yy.
            run.Do($"date {run.After("Utførtdato")} {DateTime.Today.AddDays(-2):yyyy-MM-dd}");
            run.Pick("Jobbsøker", "Berit");
            run.Pick("Kontaktperson", "Per Olsen");
            run.Do($"date {run.After("Oppfølgingsdato")} {DateTime.Today.AddDays(9):yyyy-MM-dd}");
            run.Pick("Delegert til", "Kari");
            run.Type("Beskrivelse", text);

            // Saving returns to the log, whose row prints the date, the event type and the job
            // seeker.
            var list = run.Tap("Lagre endringer");
            var row = $"row: {DateTime.Today.AddDays(-2):dd.MM.yy} | Telefon | Berit Johansen";
            Assert.Contains(row, list);
            run.Do($"tap {run.After(row)}");
            // The angle-down tap shows the description, contact, follow-up date and delegate.
            var details = run.Tap("(FASAngleDown)");
            Assert.Contains(text, details);
            Assert.Contains("Kontaktperson\nPer Olsen", details);
            Assert.Contains($"Oppfølgingsdato\n{DateTime.Today.AddDays(9):dd.MM.yy}", details);
            Assert.Contains("Delegert til\nKari Hansen", details);
        }

        [Fact]
        public void EventWithoutATypeOpensForEdit()
        {
            using var run = new AppRun();
            OpenCompany(run, "Bryne Rør");
            run.Tap("(FACommentAlt)");
            run.Tap("plus_math.png");
            run.Type("Beskrivelse", "Uten type");
            run.Tap("Lagre endringer");
            // With "row: " alone, After takes the first row on the screen.
            run.Do($"tap {run.After("row: ")}");
            // An event saved without a type still opens for edit, with the type picker showing
            // "(none)".
            Assert.Contains("picker \"Velg en hendelse\": (none)", run.Tap("Edit"));
        }

        [Fact]
        public void EventEditBackWithUnsavedChangesAsksAndNeiStays()
        {
            using var run = new AppRun();
            OpenCompany(run, "Bakeriet");
            run.Tap("(FACommentAlt)");
            run.Do($"tap {run.After("row: ")}");
            run.Tap("Edit");
            run.Type("Beskrivelse", "Ikke lagret");
            Assert.Contains("Gå tilbake uten å lagre endringer?", run.Do("back"));
            Assert.Contains("editor: Ikke lagret", run.Do("answer Nei"));
            run.Do("back");
            // "Ja" leaves without saving and returns to the event details, recognised by the Home
            // and Edit toolbar.
            Assert.Contains("toolbar: [1] Home  [2] Edit", run.Do("answer Ja"));
        }
    }
}
