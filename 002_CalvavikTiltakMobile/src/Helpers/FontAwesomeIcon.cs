/*
 * Holds icon glyphs as one-character strings, each a code point in Unicode's private-use range,
 * for an icon font. CompanyListItemModel takes FAHeart and FASUsers from here to mark company
 * rows. The fields are static but not readonly, so a reassignment at runtime changes the glyph for
 * every later reader.
 */
namespace Calvavik.Tiltak.Mobile.Helpers
{
    public static class FontAwesomeIcon
    {
        /// <summary>
        /// Each value must stay a single escaped character; the icon font's characters are referred
        /// to by these escapes.
        /// </summary>
        public static string FABuilding = "\uf1ad";
        public static string FAEnvelope = "\uf0e0";
        public static string FAUser = "\uf007";
        public static string FAUserCircle = "\uf2bd";
        public static string FAEyeSlash = "\uf070";
        public static string FAUserSlash = "\uf506";
        public static string FAMobileAlt = "\uf3cd";
        public static string FAIdCard = "\uf2c2";
        public static string FACalendarAlt = "\uf073";
        public static string FAClock = "\uf017";
        public static string FAEdit = "\uf044";
        public static string FAComment = "\uf075";
        public static string FACommentAlt = "\uf27A";
        public static string FAHeart = "\uf004";
        //Solid list items
        public static string FAThumbsUp = "\uf164";

        //Regular list items
        public static string FARCalendar = "\uf133";
        public static string FARAddressBook = "\uf2b9";

        //Solid List items
        public static string FASUsers = "\uf0c0";
        public static string FASMapMarkerAlt = "\uf3c5";

        /// <summary>
        /// Names in this group keep the same prefix style as the solid items above.
        /// </summary>
        public static string FASGlobe = "\uf0ac";
        public static string FASCog = "\uf013";

        //Main nav:
        public static string FASBars = "\uf0c9";
        public static string FASPhone = "\uf095";
        public static string FASHome = "\uf015";
        public static string FASIndustry = "\uf275";
        public static string FASCogs = "\uf085";
        public static string FAUserMd = "\uf0f0";
        public static string FASCamera = "\uf030";
        public static string FASSignOutAlt = "\uf2f5";
        public static string FASList = "\uf03a";

        public static string FASTasks = "\uf0ae";
        public static string FASCheck = "\uf00c";

        public static string FASAngleUp = "\uf106"; //List detail nav
        public static string FASAngleDown = "\uf107"; //List detail nav

    }
}
