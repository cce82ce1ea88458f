using System;
using System.Xml.Serialization;

namespace brireLix.Common.Descriptors
{
	[Serializable]
	[XmlRoot("param")]
	public class NamedParameter : NamedParameterContainer
	{
		[XmlAttribute("id")]
		public string Id;

		[XmlAttribute("auto-set")] 
		public bool IsAutoSet = true;		// boolean used to determine if its our job to automatically assign the value to the instance

		[XmlAttribute("type")]
		public string TypeName = "";

		[XmlAttribute("size")] 
		public int Size = 20;

		public NamedParameter()
		{
		}

		/// <summary>
		/// Value reads back as null until it is set.
		/// </summary>
		private object m_Value;
		[XmlAttribute("value")]
		public virtual string Value
		{
			get {
				if (null == m_Value) return null;
				return m_Value.ToString();
			}
			set {
				m_Value = value;
			}
		}
	}
}
