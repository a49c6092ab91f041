/*
 * Services a host offers add-in products: the add-in manager, add-in paths, user notifications and
 * asynchronous installation of an add-in file.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DRALAVO.Mims.Common.Configuration
{
	public interface IAddInHost
	{
		IAddInManager AddInManager { get; }
		IList<IAddInPath> AddInPaths { get; }

		void SendNotification(string notification, bool error);

		Task<bool> AddNewAddIn(string fileName);
	}
}
