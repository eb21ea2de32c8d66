/*
 * Extension contracts for a named extension, parameters that raise change notifications, and a
 * parameterless Init.
 */
using System.ComponentModel;
namespace MyDownloader.Core.Extensions
{
	public interface IExtension
	{
		string Name
		{
			get;
		}
	}
	public interface IExtensionParameters
	{
		event PropertyChangedEventHandler ParameterChanged;
	}
	public interface IInitializable
	{
		void Init();
	}
}
