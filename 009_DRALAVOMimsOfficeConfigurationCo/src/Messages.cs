using System;
using GalaSoft.MvvmLight.Messaging;

namespace DRALAVO.Mims.Office.Configuration.Core
{
    /// <summary>
    /// Sent by add-ins to have the host show an exception to the user.
    /// </summary>
    public class ExceptionMessage : GenericMessage<Exception>
    {
        public ExceptionMessage(Exception exception)
            : base(exception)
        {
        }
    }

    /// <summary>
    /// Asks the views to re-read their bound state.
    /// </summary>
    public class RefreshMessage : MessageBase
    {
    }
}
