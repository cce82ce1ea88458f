using System.Data;

namespace Controller.DataSources
{
	/// <summary>
	/// A data source that gives its data as a DataView.
	/// </summary>
	public interface IDataViewSource : IDataSource<DataView>
	{
	}
}
