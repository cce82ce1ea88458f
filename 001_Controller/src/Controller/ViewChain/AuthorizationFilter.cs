/*
 * Acts as a chain step bound through TypedMethod to Process, and returns the view data unchanged.
 */
using System.Xml.Serialization;

using FilterChain;

namespace Controller.ViewChain
{
	/// <summary>
	/// Summary description for AuthorizationFilter.
	/// </summary>
	[XmlRoot("authorization-filter")]
	[TypedMethod(TypedMethodName="Process")]
	public class AuthorizationFilter : TypedFilter
	{
		public AuthorizationFilter()
		{
			
		}

		public SimpleViewData Process( SimpleViewData data )
		{
			return data;
		}		
	}
}
