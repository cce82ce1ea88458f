/*
 * Defines a generic contract for an object that exposes its data through a read-only Data property
 * of the given type.
 */
namespace Controller.DataSources
{
	public interface IDataSource<DataType>
	{
		DataType	Data { get; }
	}
}
