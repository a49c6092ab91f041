namespace DRALAVO.Mims.Client.RestAPI
{
    /*
     * This represents a JSON response from the C# API that include the generated token
     * and the epxiration timestamp in milliseconds.
     * 
     * This class is required in order to deserialize the json response from the C# API
     * in order to be able to use the properties.
     */
    internal class TokenResponse
    {
        public TokenResponse()
        {
        }

        public string token { get; set; }

        public long expires { get; set; }
    }
}
