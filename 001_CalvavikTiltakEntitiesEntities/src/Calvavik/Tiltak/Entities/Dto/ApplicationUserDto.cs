/*
 * Moves a user's identity fields between AuthorizationUser and callers, with room for credentials
 * the entity does not supply.
 */
using Calvavik.Tiltak.Entities.Entities;

namespace Calvavik.Tiltak.Entities.Dto
{
    public class ApplicationUserDto
    {
        public string Password { get; set; }
        public string TwoFactorCode { get; set; }
        public string Id { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
        public bool LockoutEnabled { get; set; }

        public ApplicationUserDto() { }

        /// <summary>
        /// Id becomes the string form of the numeric UserId, for example 42 becomes "42".
        /// LockoutEnabled takes LockedOut. Password and TwoFactorCode are left null.
        /// </summary>
        public ApplicationUserDto(AuthorizationUser user)
        {
            Id = user.UserId.ToString();
            Email = user.Email;
            UserName = user.UserName;
            LockoutEnabled = user.LockedOut;
        }
    }
}
