/*
 * One product an add-in contributes: identity and display data, a required role and permission
 * flag, a Sequence value and a WPF control as its UI. It follows an Initialize/Cleanup lifecycle
 * tied to a host.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace DRALAVO.Mims.Common.Configuration
{
	public interface IAddInProduct 
	{
		IAddInHost Host { set; }
		IAddIn AddIn { get; set; }
		string RequiredRole { get; set; }
		ImageSource ImagePath { get; }
		string ImageURL { get; }
		string Name { get; }
		bool IsInitialized { get; }
		bool Initialize(IAddInHost host);
		void Cleanup();

		string AddInFilename { get; set; }

		string Description { get; set; }

		double Sequence { get; set; }

		bool UserHasPermissions { get; set; }

		Control UI { get; }
	}
}
