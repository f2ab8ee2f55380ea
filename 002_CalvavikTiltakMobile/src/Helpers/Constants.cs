/*
 * Collects several groups of values: the keys under which ApplicationStore saves settings, the
 * pagination header name and a default page size. It also holds user-facing Norwegian messages and
 * display words, and numeric ids for system actor types. The string and int fields are static but
 * not readonly, so code can reassign them at runtime.
 */
namespace Calvavik.Tiltak.Mobile.Helpers
{
    public static class Constants
    {
        /// <summary>
        /// These keys are shared with ApplicationStore. The actor id is stored under CURRENT_ACTOR
        /// with "Id" appended, giving "currentactorId".
        /// </summary>
        public static string TOKEN_IDENTIFIER = "token";
        public static string TOKEN_VALID_CHECK = "TokenAliveChecked";
        public static string API_ENDPOINT_IDENTIFIER = "apiendpoint";
        public static string PAGINATION_HEADER = "X-Pagination";
        public static string CURRENT_ACTOR = "currentactor"; //contains a stringified actor model
        public static int DEFAULT_NUMBER_OF_RECORDS = 20;

        /// <summary>
        /// User-facing message texts, kept in Norwegian.
        /// </summary>
        public static string MessageUnknownError = "En ukjent feil har oppstått";
        public static string MessageWrongUserOrPassword = "Feil brukernavn eller passord";
        public static string MessageWrongTwoFactorCode = "Feil kode, vennligst prøv igjen";
        public static string MessageUserLocked = "Bruker er låst";
        public static string MessageUserSuspended = "Bruker er suspendert";
        public static string MessageUserNoAccess = "Bruker mangler tilgang til mobil";
        public static string MessageSmsServiceError = "Feil ved sending av to-faktor kode, verifiser at bruker har korrekt registrert mobilnummer";
        public static string MessageServiceUnavailable = "Service utilgjengelig";

        public static string CONFIRM_BACK_LOSE_CHANGES_QUESTION = "Gå tilbake uten å lagre endringer?";

        /// <summary>
        /// Integer ids compared against an actor's SystemActorTypeId. CompanyListItemModel only
        /// picks an icon when that id equals Company (3).
        /// </summary>
        public static class PatEnumsSystemActorType
        {
            public const int Employee = 1;
            public const int ApplicationProcessor = 2;
            public const int Company = 3;
            public const int Participant = 4;
            public const int Contact = 5;
        }

        public static string UNKNOWN = "Ukjent";
        /// <summary>
        /// Holds the same literal "n/a" that DateTimeExtensions.ParseDateString returns for a
        /// missing date, although that method writes the literal itself.
        /// </summary>
        public static string NOT_AVAILABLE = "n/a";

        public static string YES = "Ja";
        public static string NO = "Nei";

        public static string USERNAME_IDENTIFIER = "username";
    }
}
