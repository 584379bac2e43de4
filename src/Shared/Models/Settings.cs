/*
 * Application settings plus the signed-in operator. Role checks go through HasRole, and IsAdmin
 * and IsOperator also require IsAuthenticated to be true.
 */
using System.Collections.Generic;

namespace Shared
{
    public class Settings
    {
        public string serverIP { get; set; }
        public double threshold { get; set; }
        public bool demoBool { get; set; }
        public bool IsAuthenticated { get; set; }
        public User Operator { get; set; }
        public bool IsRescanComplete { get; set; }

        public bool IsAdmin
        {
            get { return IsAuthenticated && HasRole("ROLE_ADMIN"); }
        }

        public bool IsOperator
        {
            get { return IsAuthenticated && HasRole("ROLE_OPERATOR"); }
        }

        public string operatorName
        {
            get { return Operator != null ? Operator.name :  "";}
        }

        /// <summary>
        /// Returns false when there is no Operator. Otherwise it compares each role name with an
        /// exact, case-sensitive Equals, so "role_admin" does not match "ROLE_ADMIN".
        /// </summary>
        public bool HasRole(string roleName)
        {
            if (Operator == null)
            {
                return false;
            }
            List<Role> roles = Operator.roles;
            foreach (Role role in roles)
            {
                if (role.Name.Equals(roleName))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
