/*
 * A parameter whose value is not stored but read from the current ASP.NET request on every read of
 * Value. Id is the key, and ContextType picks the request, context items, session or cache. A
 * missing entry gives an empty string rather than null, and the Value setter discards what it is
 * given.
 */
using System;
using System.Web;
using System.Xml.Serialization;

namespace brireLix.Common.Descriptors
{
	[Serializable]
	[XmlRoot("http-param")]
	public class HttpContextParameter : NamedParameter
	{
		public HttpContextParameter()
		{
		}

		[XmlAttribute("context-type")]
		public string ContextType { 
			get {
				return m_Type.ToString();
			}
			set {
				if (null == value || string.Empty.Equals(value)) throw new ArgumentNullException("ContextType", "Is null or empty");
				// Parsing ignores case, so "session" selects Session. A comma list such as
				// "Request, Session" parses to the combined value 5, which GetParameterValue
				// rejects in its default case.
				m_Type = (HttpContextParameterType)Enum.Parse(typeof(HttpContextParameterType), value, true);
			}
		}

		private HttpContextParameterType m_Type = HttpContextParameterType.Request;
		
		[XmlAttribute("value")]
		public override string Value {
			get {
				return GetParameterValue(this.Id, m_Type);
			}
			set {
			}
		}

		public static string GetParameterValue(string paramName, HttpContextParameterType contextType)
		{
			HttpContext context = HttpContext.Current;
			object paramValue = null;

			switch (contextType)
			{
				case HttpContextParameterType.Cache : 
					paramValue = context.Cache[paramName];
					if (null == paramValue) return string.Empty;
					return paramValue.ToString();

				case HttpContextParameterType.ContextItems : 
					paramValue = context.Items[paramName];
					if (null == paramValue) return string.Empty;
					return paramValue.ToString();

				case HttpContextParameterType.Request : 
					paramValue = context.Request[paramName];
					if (null == paramValue) return string.Empty;
					return paramValue.ToString();

				case HttpContextParameterType.Session : 
					paramValue = context.Session[paramName];
					if (null == paramValue) return string.Empty;
					return paramValue.ToString();

				default: 
					throw new ArgumentException(string.Format("Unknown HttpContextParameterType specifier: {0}", contextType), "contextType");
			}
		}
	}
	
	/// <summary>
	/// Each value is a single bit (1, 2, 4, 8), and GetParameterValue accepts only one at a time.
	/// </summary>
	public enum HttpContextParameterType : int
	{
		Request		= 1 << 0,
		ContextItems= 1 << 1,
		Session		= 1 << 2,
		Cache		= 1 << 3
	}
}
