/*
 * Calls app helpers directly, without the phone: URL building from the stored endpoint, login
 * error texts, field validation, date helpers and the settings file behind ApplicationStore. The
 * Endpoint and CurrentActor values written here are the same static store that AppRun resets at
 * each app start, and the settings test reads the file whose path TestSetup.SettingsFile gives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Xunit;

namespace Calvavik.Tiltak.Tests
{
    public class MobileRulesTests
    {
        [Fact]
        public void GetUrlBuildsPathAndQueryFromTheStoredEndpoint()
        {
            // GetUrl starts from ApplicationStore.Endpoint, so the endpoint is set first.
            ApplicationStore.Endpoint = "http://host/api";
            var paging = new ListPaginationMetadata { PageSize = 20 };
            var query = new Query().AddWhere("Suspended", false).AddInclude("Industry");

            // The entity type maps to the "Actor" segment, and the id follows as a path segment;
            // paging, filters and extra parameters become query values.
            var url = Endpoints.GetUrl(typeof(ActorActor), "7", paging, query, new Dictionary<string, string> { { "search", "Berg & Co+" } });

            // The paging and filter JSON are escaped with Uri.EscapeDataString, so "{" shows as
            // %7B.
            Assert.StartsWith("http://host/api/Actor/7?paginatedParameters=%7B", url);
            Assert.Contains(Uri.EscapeDataString("\"PageSize\":20"), url);
            Assert.Contains("&filters=" + Uri.EscapeDataString("{\"Columns\":null,\"Where\":[{\"Suspended\":false}],\"Include\":[\"Industry\"]"), url);
            // The free-text value is escaped the same way: space, "&" and "+" become %20, %26 and
            // %2B.
            Assert.EndsWith("&search=Berg%20%26%20Co%2B", url);
            // A plain resource name with only extra parameters still gets "?" before "&a=1".
            Assert.Equal("http://host/api/Job?&a=1", Endpoints.GetUrl("Job", urlParams: new Dictionary<string, string> { { "a", "1" } }));
            // A type with no known endpoint throws NotImplementedException.
            Assert.Throws<NotImplementedException>(() => Endpoints.GetUrl(typeof(string)));
        }

        [Theory]
        [InlineData("Incorrect username or password, user is locked", "Feil brukernavn eller passord")]
        [InlineData("User is locked", "Bruker er låst")]
        [InlineData("User is suspended", "Bruker er suspendert")]
        [InlineData("No access to mobile", "Bruker mangler tilgang til mobil")]
        [InlineData("Could not send SMS: no phone number", "Feil ved sending av to-faktor kode, verifiser at bruker har korrekt registrert mobilnummer")]
        [InlineData("Something else", "En ukjent feil har oppstått")]
        [InlineData(null, "En ukjent feil har oppstått")]
        public void LoginMessageFollowsTheFirstKnownKeyword(string systemMessage, string expected)
        {
            // The first known keyword decides the text: the first case mentions both a bad
            // password and a lock but gets the password text, and unknown or null input falls back
            // to the general error.
            Assert.Equal(expected, new LoginResponse { SystemMessage = systemMessage }.Message);
        }

        [Fact]
        public void FieldValidatorNamesEmptyAndInvalidFields()
        {
            var actor = new ActorActor { FirstName = "Ola", LastName = "", Email = "not-an-address" };
            var fields = new List<ValidationField>
            {
                new ValidationField(nameof(ActorActor.FirstName), "fornavn", ValidationField.ValidationType.NotNullOrEmptyString),
                new ValidationField(nameof(ActorActor.LastName), "etternavn", ValidationField.ValidationType.NotNullOrEmptyString),
                new ValidationField(nameof(ActorActor.Email), "e-post", ValidationField.ValidationType.ValidEmailRequired),
                new ValidationField("NoSuchProperty", "ukjent", ValidationField.ValidationType.NotNullOrEmptyString),
            };

            // Only failures come back, as display names in field order: the empty last name and
            // the malformed e-mail; the filled first name passes, and a property the type lacks
            // adds nothing.
            Assert.Equal(new[] { "etternavn", "e-post" }, FieldValidator.ValidateInputs(actor, fields));
            actor.LastName = "Nordmann";
            actor.Email = "ola@example.no";
            Assert.Empty(FieldValidator.ValidateInputs(actor, fields));
        }

        [Fact]
        public void WeeksStartOnMondayAndDatesPrintShort()
        {
            var sunday = new DateTime(2026, 12, 13, 15, 0, 0);
            // A Sunday afternoon maps to the Monday six days earlier at midnight, so weeks run
            // Monday to Sunday and the time of day is dropped.
            Assert.Equal(new DateTime(2026, 12, 7), sunday.FirstDayOfWeek());
            Assert.Equal(new DateTime(2026, 12, 13), sunday.LastDayOfWeek());
            // A Monday is its own first day of the week.
            Assert.Equal(new DateTime(2026, 12, 14), new DateTime(2026, 12, 14).FirstDayOfWeek());
            // In a leap year February ends on the 29th, and a December date rolls into January of
            // the next year.
            Assert.Equal(new DateTime(2024, 2, 29), new DateTime(2024, 2, 10).LastDayOfMonth());
            Assert.Equal(new DateTime(2027, 1, 1), sunday.FirstDayOfNextMonth());
            // Dates print as dd.MM.yy, with a four-digit year when true is passed, and a null date
            // prints "n/a".
            Assert.Equal("05.03.26", new DateTime(2026, 3, 5).ParseDateString());
            Assert.Equal("05.03.2026", new DateTime(2026, 3, 5).ParseDateString(true));
            Assert.Equal("n/a", ((DateTime?)null).ParseDateString());
        }

        [Fact]
        public void ApplicationStoreKeepsActorAndIdInTheSettingsFile()
        {
            // Setting CurrentActor writes the actor into the settings file and sets CurrentActorId
            // from its ActorId.
            ApplicationStore.CurrentActor = new ActorActor { ActorId = 42, Name = "Ola Nordmann" };

            var file = File.ReadAllText(TestSetup.SettingsFile);
            Assert.Contains("Ola Nordmann", file);
            Assert.Equal(42, ApplicationStore.CurrentActorId);
            Assert.Equal("Ola Nordmann", ApplicationStore.CurrentActor.Name);

            // Clearing CurrentActor leaves the id in place, so the id has to be cleared
            // separately.
            ApplicationStore.CurrentActor = null;
            Assert.Null(ApplicationStore.CurrentActor);
            Assert.Equal(42, ApplicationStore.CurrentActorId);
            ApplicationStore.CurrentActorId = null;
            Assert.Null(ApplicationStore.CurrentActorId);
        }
    }
}
