/*
 * Maps a user profile JSON object to properties through Newtonsoft.Json attributes. Each attribute
 * binds a snake_case key, such as given_name, to its property. A key missing from the JSON leaves
 * its property at the default: null for strings, false for VerifiedEmail.
 */
using Newtonsoft.Json;

namespace com.cynotec.OBDNow
{
    [JsonObject]
    public class User
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// Read as a JSON boolean, so this key needs true or false, not text.
        /// </summary>
        [JsonProperty("verified_email")]
        public bool VerifiedEmail { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("given_name")]
        public string GivenName { get; set; }

        [JsonProperty("family_name")]
        public string FamilyName { get; set; }

        [JsonProperty("link")]
        public string Link { get; set; }

        [JsonProperty("picture")]
        public string Picture { get; set; }

        [JsonProperty("gender")]
        public string Gender { get; set; }
    }
}
