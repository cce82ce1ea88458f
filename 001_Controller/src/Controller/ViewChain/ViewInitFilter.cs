/*
 * Acts as a chain step that replaces the data source of the already chosen view with a new
 * instance of the type named by its datasource-type element.
 */
using brireLix.Common.Descriptors;
using System.Xml.Serialization;

using FilterChain;

namespace Controller.ViewChain
{
	/// <summary>
	/// Summary description for ViewInitFilter.
	/// </summary>
	[XmlRoot("view-init-filter")]
	[TypedMethod(TypedMethodName="Process")]
	public class ViewInitFilter : TypedFilter
	{				
		private ClassDescriptor m_DataSourceType	=	null;

		public ViewInitFilter()
		{			
		}

		public SimpleViewData Process(SimpleViewData data)
		{		
			// Must come after ViewDispatcherFilter in the chain file, because data.View throws
			// until a view is set. It overwrites the data source that View.GetInstance assigned.
			data.View.Data	=	ViewDataSourceType.CreateInstance();
			return data;
		}	
	
		[XmlElement("datasource-type")]
		public ClassDescriptor ViewDataSourceType
		{
			set { m_DataSourceType = value; }
			get { return m_DataSourceType; }
		}		
	}
}
