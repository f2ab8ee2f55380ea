/*
 * Holds the user name, password and two-factor code passed to credential validation and login.
 */
namespace Calvavik.Tiltak.Mobile.Dto
{
    public class LoginDto
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string TwoFactorCode { get; set; }
    }
}
