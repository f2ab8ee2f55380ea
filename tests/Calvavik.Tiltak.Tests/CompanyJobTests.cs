/*
 * Drives the app through AppRun against the local API and BrReg service to exercise the company
 * register: the filtered, paged and searchable list, the details page, the three-step new-company
 * wizard with its field checks, BrReg lookup by name or by number, and editing with its
 * unsaved-changes prompt. Each test builds a fresh AppRun, which signs the default user in and
 * starts the app, and disposes it at the end, where the phone's recorded errors must be empty.
 * NewCompany writes a company straight through the app's REST service so that edit tests work on a
 * row no other test touches, and OpenCompany reaches a company's details page the way a user
 * would.
 */
using System;
using Calvavik.Tiltak.Entities.Dto;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.Services;
using Xunit;

namespace Calvavik.Tiltak.Tests
{
    /// <summary>The company register: list with filters, paging and search, details, new company with BrReg, edit.</summary>
    public class CompanyJobTests
    {

        /// <summary>A company of the signed-in user's, made through the app's own service; its unique name.</summary>
        internal static string NewCompany(string prefix)
        {
            // Eight hex characters from a fresh Guid keep the name unique across runs against the
            // same server, so a later search for it finds just this company.
            var name = prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // ResponsibleActor takes the id that AppRun stored while signing in, so an AppRun must
            // be constructed before this helper is called, as every caller here does.
            var company = new ActorActor { Name = name, SystemActorTypeId = 3, Phone = "51234567", IndustryId = 1, EmployedIn = 1, DeploymentStatusId = 1, ResponsibleActor = Mobile.Helpers.ApplicationStore.CurrentActorId };
            // Create goes through the same authenticated service the app uses, and a false result
            // fails the test here, before any page is opened.
            Assert.True(new GenericRestService<ActorDto>(null).Create(new ActorDto(company)).GetAwaiter().GetResult());
            return name;
        }

        /// <summary>From the main page: the register, a search for the name, the company's details.</summary>
        internal static string OpenCompany(AppRun run, string name)
        {
            // The building icon on the main page opens the register.
            run.Tap("(FABuilding)");
            run.Tap("Search");
            // After finds the target number on the line holding "search:", and the search command
            // submits the name into that field.
            run.Do($"search {run.After("search:")} {name}");
            // After takes the first line containing "row: " plus the name, so a unique name from
            // NewCompany selects exactly its row, while a fixture name selects the first row that
            // starts with it.
            return run.Do($"tap {run.After("row: " + name)}");
        }

        [Fact]
        public void CompanyListFiltersPagesAndSearches()
        {
            using var run = new AppRun();
            // The register opens on the "Mine" filter, and each row prints the name, any status
            // icons, then the phone number.
            var mine = run.Tap("(FABuilding)");
            Assert.Contains("picker \"Velg filter...\": Mine", mine);
            Assert.Contains("Andersen Bygg AS | (FAHeart) | Telefon: 51700000", mine);
            // Some rows appear only after a scroll on the list target, which loads the next page.
            Assert.Contains("Tananger Marina AS", run.Do($"scroll {run.After("list:")}"));

            run.Pick("Velg filter", "Alle");
            // A company with no icons prints as just its name and phone number.
            var all = run.Do($"scroll {run.After("list:")}");
            Assert.Contains("Tau Gartneri AS | (FASUsers) | Telefon: 51700022", all);
            Assert.Contains("Vaulen Vaskeri AS | Telefon: 51700023", all);

            // The "Utplasserte" filter keeps two of the companies seen above and drops the one
            // that had no icon.
            var placed = run.Pick("Velg filter", "Utplasserte");
            Assert.Contains("Tau Gartneri AS | (FASUsers)", placed);
            Assert.Contains("Andersen Bygg AS | (FAHeart)", placed);
            Assert.DoesNotContain("Vaulen Vaskeri AS", placed);

            run.Tap("Search");
            // A search for "as" matches many companies, so the first page is full at 20 rows and a
            // scroll loads more, which shows that paging carries the search term.
            var found = run.Do($"search {run.After("search:")} as");
            Assert.Equal(20, AppRun.Rows(found));
            Assert.True(AppRun.Rows(run.Do($"scroll {run.After("list:")}")) > 20);
            // Tapping Search again returns a screen where the filter picked before the search is
            // still selected.
            Assert.Contains("picker \"Velg filter...\": Utplasserte", run.Tap("Search"));
        }

        [Fact]
        public void CompanyDetailsShowInfoAddressAndStatus()
        {
            using var run = new AppRun();
            var details = OpenCompany(run, "Andersen Bygg");
            Assert.Contains("== Andersen Bygg AS ==", details);
            // Each fragment is a line or a label/value pair on the details page, and the ones with
            // "\n" check that a heading is directly followed by its value.
            foreach (var text in new[] { "51700000", "post@andersen.no", "www.andersen.no", "Bygg og anlegg", "Aksjeselskap",
                "Per Olsen (hovedkontakt)", "Ola Nordmann (ansvarlig medarb.)", "Industriveien 1", "4306 Sandnes",
                "Hospiteringsstatus\nAktiv", "RIV-avtale\nJa" })
                Assert.Contains(text, details);
        }

        [Fact]
        public void NewCompanyFromBrRegInThreeStepsShowsInTheList()
        {
            using var run = new AppRun();
            // The random suffix makes the name unique, so the saved row can be tapped by name
            // afterwards.
            var name = "Aaa Sykkel " + Guid.NewGuid().ToString("N").Substring(0, 8);
            run.Tap("(FABuilding)");
            run.Pick("Velg filter", "Alle");
            // The plus icon opens the first wizard step.
            Assert.Contains("== Ny bedrift ==", run.Tap("plus_math.png"));
            run.Tap("Search");
            run.Type("Skriv in", "sykkelsenter");
            // A name search raises a chooser, and answering it with a unit fills the name field
            // from BrReg.
            Assert.Contains("choose: Velg firma", run.Tap("Søk"));
            Assert.Contains("entry \"Firmaets navn\": SANDNES SYKKELSENTER AS", run.Do("answer SANDNES SYKKELSENTER AS"));
            // The BrReg name is overwritten with the unique name, while the other values BrReg
            // filled stay in place.
            run.Type("Firmaets navn", name);
            run.Pick("Bransje", "Handel");
            run.Pick("Kategori", "Privat");
            run.Pick("Hospiteringsstatus", "Potensiell");
            // The toggle command takes the switch's target number, which After finds on or after
            // the RIV-avtale label.
            run.Do($"toggle {run.After("RIV-avtale")}");

            // Step two already shows the website that BrReg supplied.
            Assert.Contains("www.sykkelsenter.no", run.Tap("Fortsett"));
            run.Type("Epost", "post@sykkel.no");
            // Step three shows the address, postcode and place from BrReg, each in its own entry.
            var address = run.Tap("Fortsett");
            Assert.Contains("entry: Langgata 40", address);
            Assert.Contains("entry: 4306", address);
            Assert.Contains("entry: SANDNES", address);

            // Saving returns to the list with the "Alle" filter chosen before the wizard, so the
            // new row is listed and can be tapped.
            var list = run.Tap("Lagre");
            Assert.Contains("picker \"Velg filter...\": Alle", list);
            var details = run.Tap(name);
            foreach (var text in new[] { "post@sykkel.no", "www.sykkelsenter.no", "Handel", "Langgata 40", "4306 SANDNES", "Hospiteringsstatus\nPotensiell", "RIV-avtale\nJa" })
                Assert.Contains(text, details);
        }

        [Fact]
        public void EachStepIsCheckedBeforeTheNext()
        {
            using var run = new AppRun();
            run.Tap("(FABuilding)");
            run.Tap("plus_math.png");
            // With an empty name the first step refuses to go on, and the alert names the missing
            // field.
            var refused = run.Tap("Fortsett");
            Assert.Contains("alert: Feil i utfylling", refused);
            Assert.Contains("Feil i felter: navn\n", refused);
            Assert.Contains("Firmaets navn", run.Do("answer Ok"));
            run.Type("Firmaets navn", "Noe AS");
            // Once a name is entered, Fortsett reaches the second step, whose e-mail field is
            // optional.
            Assert.Contains("Epost (valgfritt)", run.Tap("Fortsett"));
        }

        [Fact]
        public void BrRegFetchesAUnitByOrganisationNumber()
        {
            using var run = new AppRun();
            run.Tap("(FABuilding)");
            run.Tap("plus_math.png");
            run.Tap("Search");
            run.Type("Skriv in", "998877665");
            // A nine-digit search fetches one unit directly, without a chooser, and the query
            // field is gone from the filled form.
            var filled = run.Tap("Søk");
            Assert.Contains("entry \"Firmaets navn\": FJORDLYS KAFÉ AS", filled);
            Assert.DoesNotContain("Skriv in", filled);
            // Two Fortsett taps reach step three, where the address from BrReg has been filled in.
            Assert.Contains("entry: Strandkaien 3", run.Tap("Fortsett") + run.Tap("Fortsett"));
        }

        [Theory]
        [InlineData("zzzq")]
        [InlineData("999999999")]
        public void BrRegSaysIngenFunnWithoutAMatch(string search)
        {
            using var run = new AppRun();
            run.Tap("(FABuilding)");
            run.Tap("plus_math.png");
            run.Tap("Search");
            run.Type("Skriv in", search);
            // A name with no hit and a number with no unit raise the same alert, which quotes the
            // query.
            var none = run.Tap("Søk");
            Assert.Contains("alert: Ingen funn", none);
            Assert.Contains($"Ingen funn på \"{search}\"", none);
            // Dismissing the alert leaves the name field empty.
            Assert.Contains("entry \"Firmaets navn\": \n", run.Do("answer Ok"));
        }

        [Fact]
        public void EditCompanyShowsTheSavedChangesOnTheDetailsPage()
        {
            using var run = new AppRun();
            // A fresh company keeps the edits away from the fixture companies that other tests
            // read.
            var name = NewCompany("Endres+");
            OpenCompany(run, name);
            var form = run.Tap("Edit");
            foreach (var shown in new[] { $"entry \"Firmaets navn\": {name}", "picker: Bygg og anlegg ", "picker: Privat virksomhet ", "picker: Aktiv " })
                Assert.Contains(shown, form);
            run.Type("Firmaets navn", name + " Ny");
            run.Pick("Bransje", "Reiseliv");
            run.Tap("Fortsett");
            run.Type("Telefonnummer", "98765432");
            run.Tap("Fortsett");
            run.Type("Adresse", "Torget 2");
            // Typing "43a06" leaves "4306" in the entry, so the postcode field keeps only the
            // digits.
            Assert.Contains("entry: 4306", run.Type("Postnummer og sted", "43a06"));
            // Saving the last step returns to the details page, whose heading now carries the new
            // name.
            var details = run.Tap("Lagre");
            Assert.Contains($"== {name} Ny ==", details);
            foreach (var text in new[] { "98765432", "Reiseliv og servering", "Torget 2", "4306", "Hospiteringsstatus\nAktiv" })
                Assert.Contains(text, details);
        }

        [Fact]
        public void BackWithUnsavedChangesAsksAndNeiStays()
        {
            using var run = new AppRun();
            var name = NewCompany("Angres");
            OpenCompany(run, name);
            run.Tap("Edit");
            // Back from an unchanged edit form returns straight to the details page, with no
            // prompt.
            Assert.Contains($"== {name} ==", run.Do("back"));

            run.Tap("Edit");
            run.Type("Firmaets navn", "Annet navn");
            // After a change, back asks before leaving.
            Assert.Contains("Gå tilbake uten å lagre endringer?", run.Do("back"));
            // "Nei" keeps the form with the typed name.
            Assert.Contains("entry \"Firmaets navn\": Annet navn", run.Do("answer Nei"));
            run.Do("back");
            // "Ja" leaves without saving, so the heading still shows the old name.
            Assert.Contains($"== {name} ==", run.Do("answer Ja"));
        }
    }
}
