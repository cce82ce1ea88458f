/*
 * Acts as a chain step that picks the view for a request from the configured view set, using its
 * FilePath, and stores a new instance of that view in the view data.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Web;

using Controller.View.Descriptors;

using FilterChain;

namespace Controller.ViewChain
{
	/// <summary>
	/// Summary description for ViewDispatcherFilter.
	/// </summary>
	[XmlRoot("view-dispatcher-filter")]
	[TypedMethod(TypedMethodName="Process")]
	public class ViewDispatcherFilter : TypedFilter
	{
		private ViewSet m_ViewSet	=	null;

		public ViewDispatcherFilter()
		{			
		}

		[XmlElement("view-set")]
		public ViewSet Views
		{
			set { m_ViewSet = value; }
			get { return m_ViewSet; }
		}

		public SimpleViewData Process(SimpleViewData data)
		{			
			// Lookup uses Request.FilePath, not Url. A request for /app/customer.aspx needs a view
			// whose id is exactly "/app/customer.aspx"; other paths throw KeyNotFoundException.
			data.View	=	Views.GetView(data.Context.Request.FilePath).GetInstance(data.Context);
			
			return data;
		}
	}
}
