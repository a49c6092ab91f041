/*
 * Newtonsoft.Json shapes for a stored ArcGIS token credential and its generation options. Each
 * JsonProperty names the same key as its property, so the JSON keys match the property names
 * exactly.
 */
namespace DRALAVO.Mims.Common.Configuration
{
    using Newtonsoft.Json;
    
    public class ArcGISOAuthTokenCredential
    {
        public ArcGISOAuthTokenCredential() { }

        [JsonProperty("ServiceUri")]
        public string ServiceUri { get; set; }

        [JsonProperty("Token")]
        public string Token { get; set; }

        [JsonProperty("UserName")]
        public string UserName { get; set; }

        [JsonProperty("IsSsl")]
        public bool IsSsl { get; set; }

        /// <summary>
        /// Newtonsoft leaves this null when the key is absent from the JSON.
        /// </summary>
        [JsonProperty("Services")]
        public string[] Services { get; set; }

        [JsonProperty("GenerateTokenOptions")]
        public GenerateTokenOptions GenerateTokenOptions { get; set; }

        /// <summary>
        /// Kept as a string; this type does no date parsing.
        /// </summary>
        [JsonProperty("ExpirationDate")]
        public string ExpirationDate { get; set; }

        [JsonProperty("OAuthRefreshToken")]
        public string OAuthRefreshToken { get; set; }
    }

    public class GenerateTokenOptions
    {
        public GenerateTokenOptions() { }

        [JsonProperty("Referer")]
        public string Referer { get; set; }

        /// <summary>
        /// Held as a plain int; no enum is attached to it here.
        /// </summary>
        [JsonProperty("TokenAuthenticationType")]
        public int TokenAuthenticationType { get; set; }

        [JsonProperty("TokenValidity")]
        public int TokenValidity { get; set; }

        [JsonProperty("WithoutUI")]
        public bool WithoutUI { get; set; }
    }
}
