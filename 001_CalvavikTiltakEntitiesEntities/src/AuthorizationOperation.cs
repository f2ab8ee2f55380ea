/*
 * Entity for one grantable operation, holding the join rows that grant it to user groups and to
 * single users.
 */
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Entities
{
    /// <summary>
    /// An operation that users and user groups can be granted.
    /// </summary>
    public class AuthorizationOperation
    {
        /// <summary>
        /// Both join collections start as empty sets, so grants can be added to a new operation
        /// without a null check.
        /// </summary>
        public AuthorizationOperation()
        {
            AuthorizationUserGroupOperation = new HashSet<AuthorizationUserGroupOperation>();
            AuthorizationUserOperation = new HashSet<AuthorizationUserOperation>();
        }

        public int OperationId { get; set; }

        public ICollection<AuthorizationUserGroupOperation> AuthorizationUserGroupOperation { get; set; }
        public ICollection<AuthorizationUserOperation> AuthorizationUserOperation { get; set; }
    }
}
