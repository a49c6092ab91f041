/*
 * Declares the contract an add-in exposes: display metadata, file name, a delete flag and the
 * products it provides. It also defines two enums that classify add-ins, one of which carries a
 * Description on each value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;

namespace DRALAVO.Mims.Common.Configuration
{
	public interface IAddIn
	{
		ImageSource ImagePath { get; }

		string Name { get; set; }
		bool DevelopmentBuild { get; set; }
		string Version { get; set; }
		string Author { get; set; }
		bool CanDelete { get; set; }
		string Filename { get; set; }
		/// <summary>
		/// Get-only through this interface, so callers add products to the returned list rather
		/// than replace it.
		/// </summary>
		IList<IAddInProduct> Products { get; }
	}

	public enum AddInCategory
	{
		Configuration,
		ControlledTasks,
	}

	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum MimsAddInType
	{
		[Description("No AddIn Type")]
		None,
		[Description("MIMS Configuration")]
		MimsConfiguration,
		[Description("MIMS Mobile Configuration")]
		MimsMobileConfiguration,
		[Description("MIMS Mobile Edit Configuration")]
		MimsMobileEditConfiguration,
		[Description("MIMS Controlled Task")]
		MimsControlledTask,
		[Description("MIMS Snapshot")]
		MimsSnapshot,

	}
}
