/*
 * Raised by the REST client when the gateway answers a request with 401.
 */
using System;

namespace DRALAVO.Mims.Client.RestAPI
{
    public class UnauthorizedException : Exception
    {
        public UnauthorizedException()
        {
        }
    }
}
