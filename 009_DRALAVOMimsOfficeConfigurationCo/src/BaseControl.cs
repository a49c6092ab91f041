/*
 * Gives derived user controls a logger; since GetCurrentMethod runs inside this class's field
 * initializer, that logger is named for BaseControl, not for the derived control.
 */
using System.Reflection;
using System.Windows.Controls;
using DRALAVO.Common.Logging;

namespace DRALAVO.Mims.Office.Configuration.Core
{
	public class BaseControl : UserControl
    {
		private readonly ILogger2 log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		protected ILogger2 Log => log;
	}
}
