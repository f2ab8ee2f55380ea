/*
 * Links two users through a pair of user ids, each matched by an AuthorizationUser reference.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class AuthorizationUserConnectedUser
    {
        public int UserId { get; set; }
        public int ConnectedUserId { get; set; }

        public AuthorizationUser ConnectedUser { get; set; }
        public AuthorizationUser User { get; set; }
    }
}
