/*
 * Describes a class by name and assembly, mapped to the class-instance XML element, and builds
 * objects from it. CreateInstance creates the object through TypeUtils, then copies every auto-set
 * parameter onto it as a property, so parameter ids must match public property names on the
 * created class.
 */
using System;
using System.Xml.Serialization;
using brireLix.Common.Utils;

namespace brireLix.Common.Descriptors
{
	[Serializable]
	[XmlRoot("class-instance")]
	public class ClassDescriptor : NamedParameterContainer
	{
		public ClassDescriptor()
		{
		}

		private string m_ClassName;
		private string m_AssemblyName;
		
		[XmlAttribute("class")]
		public string ClassName { 
			get {
				return m_ClassName;
			}
			set 
			{
				if (null == value) throw new ArgumentException("Cannot use null ClassName");
				m_ClassName = value;
			}
		}

		[XmlAttribute("assembly")]
		public string AssemblyName { 
			get {
				return m_AssemblyName;
			}
			set
			{
				if (null == value) throw new ArgumentException("Cannot use null m_AssemblyName");
				m_AssemblyName = value;
			}
		}

		public Type GetClassType()
		{
			return TypeUtils.GetType(ClassName, AssemblyName);
		}

		public object CreateInstance()
		{
			object obj  = TypeUtils.CreateType(ClassName, AssemblyName);
			
			SetParameterValues(Parameters, obj);

			return obj;
		}

		/// <summary>
		/// Constructor arguments are applied first, so a property set by both ends with the
		/// parameter's value.
		/// </summary>
		public object CreateInstance(object[] constructorParameters)
		{
			object obj  = TypeUtils.CreateType(ClassName, AssemblyName, constructorParameters);

			SetParameterValues(Parameters, obj);

			return obj;
		}
	}
}
