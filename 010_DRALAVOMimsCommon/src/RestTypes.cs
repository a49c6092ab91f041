using System;
using System.Collections.Generic;

namespace DRALAVO.Mims.Common
{
    /// <summary>
    /// The REST id wrapper, JSON {"Guid":"…"}.
    /// </summary>
    public class GuidClass
    {
        public GuidClass()
        {
        }

        public GuidClass(Guid guid)
        {
            this.Guid = guid;
        }

        public Guid Guid { get; set; }
    }

    /// <summary>
    /// The REST bool wrapper, JSON {"Bool":true}.
    /// </summary>
    public class BoolClass
    {
        public bool Bool { get; set; }
    }

    /// <summary>
    /// The REST int wrapper, JSON {"Int":n}.
    /// </summary>
    public class IntClass
    {
        public IntClass()
        {
        }

        public IntClass(int value)
        {
            this.Int = value;
        }

        public int Int { get; set; }
    }

    /// <summary>
    /// The payload of a controlled-task request: one element per item to process.
    /// </summary>
    public class ControlledTaskRequest
    {
        public string RequestUserName { get; set; }

        public ICollection<ControlledTaskRequestElement> Elements { get; set; } = new List<ControlledTaskRequestElement>();
    }

    /// <summary>
    /// One element of a controlled-task request, its named parameters.
    /// </summary>
    public class ControlledTaskRequestElement
    {
        public IDictionary<string, string> Parameters { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// The gateway's answer to api/Xml/authorization: how its users sign in.
    /// </summary>
    public class AuthorizationInformation
    {
        public string PortalUri { get; set; }

        public string AppId { get; set; }

        public PortalAuthenticationMode PortalAuthenticationMode { get; set; }

        public UserAuthenticationMode UserAuthenticationMode { get; set; }
    }
}
