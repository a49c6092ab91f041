/*
 * Keeps loaded add-ins and their products in observable collections, loads add-ins from one given
 * path or with no argument, and initializes or cleans up products.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DRALAVO.Mims.Common.Configuration
{
	public interface IAddInManager
	{
		ObservableCollection<IAddIn> AddIns { get; }
		ObservableCollection<IAddInProduct> AddInProducts { get; }

		IEnumerable<IAddInPath> AddInPaths { get; }

		void LoadAddIns(string addInPath);

		void LoadAddIns();

		void CleanupAddIns();

		void InitializeAddInProduct(IAddInProduct addinProduct);
	}
}
