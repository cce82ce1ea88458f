using brireLix.Common.Descriptors;
using System;
using System.Web;
using System.Xml.Serialization;

namespace Controller.View
{
	/// <summary>
	/// Summary description for ISimpleView.
	/// </summary>	
	public interface ISimpleView : IHttpHandler
	{		
		/// <summary>
		/// Typed as Object so any ClassDescriptor instance can be assigned.
		/// </summary>
		Object Data { get; set; }
	}
}
