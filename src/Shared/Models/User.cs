/*
 * User account with its roles, deserialized from JSON by toObj.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace Shared
{
    public class User
    {
        public long id { get; set; }
        public List<Role> roles { get; set; }
        public string userName { get; set; }
        public string name { get; set; }

        /// <summary>
        /// Starts roles as an empty list, so a user whose JSON omits roles still has a non-null
        /// list.
        /// </summary>
        public User()
        {
            roles = new List<Role>();
        }


        public static User toObj(string json)
        {

            return JsonConvert.DeserializeObject<User>(json);

        }

    }

}
