/*
 * Profile with identifying fields and its accounts; the constructor starts accounts as an empty
 * list, and each MobileAccount holds a name and a type.
 */
using System.Collections.Generic;

namespace Shared
{
    public class Profile
    {
        public string uuid { get; set; }
        public string phone { get; set; }
        public string appVersion { get; set; }
        public List<MobileAccount> accounts { get; set; }

        public Profile()
        {
            accounts = new List<MobileAccount>();
        }
    }

    public class MobileAccount
    {
        public string name { get; set; }
        public string type { get; set; }
    }
}
