// Stand-in for the maker's common library: its message table.
using System.Collections.Generic;

namespace TelriVikCom.Localize
{
    public class StrLocalset
    {
        public const string LS_ST_COMPLOGSET = "LS_ST_COMPLOGSET";
    }

    public class PropLocalize
    {
        public static readonly PropLocalize propMessage = new PropLocalize();

        private readonly Dictionary<string, string> messages = new Dictionary<string, string>
        {
            { StrLocalset.LS_ST_COMPLOGSET, "The start-up stopped at {0}." },
        };

        /// <summary>
        /// The message under the key, or the key itself when the table has none.
        /// </summary>
        public string getString(string key)
        {
            string message;
            return messages.TryGetValue(key, out message) ? message : key;
        }
    }
}
