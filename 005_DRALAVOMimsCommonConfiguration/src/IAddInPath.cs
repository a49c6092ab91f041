/*
 * One location searched for add-ins, with a flag marking it as for development.
 */
namespace DRALAVO.Mims.Common.Configuration
{
	public interface IAddInPath
	{
		string Path { get; }

		bool Development { get; }
	}
}
