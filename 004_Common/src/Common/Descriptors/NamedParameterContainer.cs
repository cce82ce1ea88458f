/*
 * Holds named parameters keyed by id and maps them to the XML parameters list, where plain and
 * HTTP-context entries are told apart by element name. SetParameterValues pushes auto-set
 * parameters onto an object's properties. Parameters not marked auto-set are instead kept for
 * lookup by name through GetParameterValue.
 */
using System;
using System.Collections.Specialized;
using System.Xml.Serialization;
using brireLix.Common.Utils;

namespace brireLix.Common.Descriptors
{
	[Serializable]
	[XmlRoot("parameters")]
	public class NamedParameterContainer : Cloneable
	{
		public static void SetParameterValues(NamedParameter[] parameters, object _instance)
		{
			foreach(NamedParameter param in parameters)
			{
				if (!param.IsAutoSet) continue;

				TypeUtils.SetPropertyValue(param.Id, param.Value, _instance);
			}   
		}

		#region member variables

		private ListDictionary m_Parameters = new ListDictionary();
		private NameValueCollection m_ParamsCollection = null;

		#endregion member variables

		#region constructor(s)
		public NamedParameterContainer()
		{
		}

		#endregion constructor(s)

		#region properties
		
		[XmlArray("parameters")]
		[XmlArrayItem("param", typeof(NamedParameter))]
		[XmlArrayItem("http-param", typeof(HttpContextParameter))]
		public NamedParameter[] Parameters {
			get {
				// A new array is returned each time, so editing it leaves the container unchanged;
				// the parameter objects themselves are shared.
				NamedParameter[] retval = new NamedParameter[m_Parameters.Values.Count];   
				m_Parameters.Values.CopyTo(retval, 0);
				return retval;
			}
			set {
				NamedParameter[] parameters = new NamedParameter[0];

				if (null!=value) parameters = value;

				m_Parameters.Clear();

				foreach(NamedParameter p in parameters)
				{
					// ListDictionary.Add throws on a duplicate or null id, so ids must be unique
					// and set.
					m_Parameters.Add(p.Id, p);
				}
			}
		}

		protected NameValueCollection ParametersCollection {
			get {
				// Built on first use and then reused, so parameters assigned later are not
				// reflected.
				if (null!=m_ParamsCollection) return m_ParamsCollection;

				m_ParamsCollection = new NameValueCollection();
				
				foreach(NamedParameter p in this.Parameters)
				{
					if (!p.IsAutoSet) m_ParamsCollection.Add(p.Id, p.Value);
				}

				return m_ParamsCollection;
			}
		}

		public string GetParameterValue(string parameterName)
		{
			return ParametersCollection[parameterName];
		}
		#endregion properties
	}
}
