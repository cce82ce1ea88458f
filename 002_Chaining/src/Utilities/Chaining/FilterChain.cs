using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;

using brireLix.Common.Descriptors;

namespace FilterChain
{
	/// <summary>
	/// This class maintains a chain of processors (filters) as single unit of filter.
	/// <p>This chain is a composition of filters indexed by the filter name that can be defined using code or via an XML file,
	/// as is the case for all filters.</p>
	/// <p>Once the chain is initialized (defaults are the load from file), a call to the Proccess(Object) method will execute a call to
	/// the Proccess(Object) method of each filter that compmrises the chain.</p>
	/// <p>Parameters (of type object) can be passed to the filters when creating the chain and the Proccess(Object) will return the result
	/// of the Proccess(Object) of the last filter in the chain</p>
	/// </summary>
	[XmlRoot("filter-chain")]
	public class FilterChain : NamedParameterContainer, IFilterChain, IFilter
	{
		/// <summary>
		/// Initialises and attribute override collection with a Filter[] serialization
		/// (does as if the m_filter array element had the XmlArrayItemAttribute definitions for subclasses of Filter
		/// </summary>
		private static XmlAttributeOverrides CreateAttributes(Type chainType)
		{
			XmlAttributeOverrides attributeOverrides = new XmlAttributeOverrides();
			XmlAttributes attrs = new XmlAttributes();
			// Repeats the XmlArray("filters") name from the Filters property, since the override
			// replaces it.
			attrs.XmlArray = new XmlArrayAttribute("filters");
			// chainType needs a public Filters property, or the next line fails with a
			// NullReferenceException.
			PropertyInfo filterArrayProperty = chainType.GetProperty("Filters");
			// Inherit is false, so only XmlArrayItem attributes declared directly on chainType's
			// Filters property are copied. A subclass that overrides Filters must list every
			// element type it needs, including Filter.
			XmlArrayItemAttribute[] arrayItems = (XmlArrayItemAttribute[]) filterArrayProperty.GetCustomAttributes(typeof(XmlArrayItemAttribute), false);
			foreach (XmlArrayItemAttribute attr in arrayItems)
			{
				attrs.XmlArrayItems.Add(attr);
			}
			// The override is keyed to FilterChain's own Filters member whatever chainType is, and
			// it replaces every XML attribute declared on that member. That is why the array name
			// and the item list are rebuilt here.
			attributeOverrides.Add(typeof(FilterChain), "Filters", attrs);

			return attributeOverrides;
		}

		/// <summary>
		/// Serializers already built for a chain type: one built with attribute overrides is a new assembly that is never unloaded.
		/// </summary>
		private static Hashtable m_Serializers = Hashtable.Synchronized(new Hashtable());

		/// <summary>
		/// Reads an XML filterChain description from a file and converts it into a FilterChain object.
		/// </summary>
		public static IFilterChain FromFile(String filePath, Type chainType)
		{
			if (File.Exists(filePath))
			{
				FileStream inStream = File.OpenRead(filePath);
				try
				{
					XmlSerializer serializer = (XmlSerializer)m_Serializers[chainType];
					// The lookup and the store are separate steps. Concurrent first calls for one
					// type may each build a serializer, and the last one stored is kept.
					if (null == serializer) m_Serializers[chainType] = serializer = new XmlSerializer(chainType, CreateAttributes(chainType));
					// Throws InvalidCastException when chainType does not implement IFilterChain.
					return (IFilterChain)serializer.Deserialize(inStream);
				}
				finally
				{
					// Closes the stream even when deserialization throws.
					inStream.Close();
				}
			}
			else
			{
				throw new ArgumentException(String.Format("File {0} does not exist", filePath), "filePath");
			}
		}

		/// <summary>
		/// Stays null until set, because the setter rejects null and empty but the default
		/// constructor never calls it.
		/// </summary>
		private String m_Name = null;
		private FilterChainMode m_RunningMode = FilterChainMode.Sequential;
		/// <summary>
		/// A new chain starts with no filters rather than null.
		/// </summary>
		private Filter[] m_Filters = new Filter[0];


		public FilterChain() {}

		public FilterChain(String name, FilterChainMode runningMode)
		{
			Name = name;
			ChainMode = runningMode;
		}

		public FilterChain(FilterChainMode runningMode)
		{
			ChainMode = runningMode;
		}

		/// <summary>
		/// Name of the Filter
		/// </summary>
		[XmlAttribute("id")]
		public String Name
		{
			get
			{ return this.m_Name; }
			set
			{
				if (null != value && !String.Empty.Equals(value)) this.m_Name = value; else throw new ArgumentNullException("Name", "Is null or Empty");
			}
		}

		/// <summary>
		/// Mode of the chain.
		/// <p>Either FilterChainMode.Sequential (represented by XML chain-mode="sequential") or FilterChainMode.Parallel (represented by XML chain-mode="parallel").</p>
		/// <p>This mode affects the execution of <c>Proccess(...)</c> method.</p>
		/// </summary>
		[XmlIgnore]
		public FilterChainMode ChainMode
		{
			get
			{ return this.m_RunningMode; }
			set
			{ this.m_RunningMode = value; }
		}

		/// <summary>
		/// Mode of the chain.
		/// <p>Either FilterChainMode.Sequential (represented by XML chain-mode="sequential") or FilterChainMode.Parallel (represented by XML chain-mode="parallel").</p>
		/// <p>This mode affects the execution of <c>Proccess(...)</c> method.</p>
		/// </summary>
		[XmlAttribute("chain-mode")]
		public String ChainModeName
		{
			get
			{ return this.ChainMode.ToString(); }
			set
			{
				if (null !=value && !String.Empty.Equals(value))
					try
					{ this.ChainMode = (FilterChainMode) Enum.Parse(typeof(FilterChainMode), value, true); }
					catch (Exception ex) { throw new ArgumentException(String.Format("Invalid chain mode specification: {0}", value), "ChainModeName", ex); }
				else throw new ArgumentNullException("ChainModeName", "Is null or Empty");
			}
		}

		/// <summary>
		/// The list of filters that comprise this chain.
		/// </summary>
		[XmlArray("filters")]
		[XmlArrayItem("filter", typeof(Filter))]
		public virtual Filter[] Filters
		{
			get
			{ return this.m_Filters; }
			set
			{
				// Null is rejected so Proccess can always enumerate Filters.
				if (null != value) this.m_Filters = value; else throw new ArgumentNullException("Filters", "Is null or empty");
			}
		}

		/// <summary>
		/// Executes the <c>Proccess(...)</c> method of each filter comprising the chain.
		/// <p>If the mode is sequential then the filters are executed in order one after the other, each of them takes its input as the output
		/// from the previous filter's <c>Proccess(...)</c> call. The output of the last filter is returned.</p>
		/// <p>If the chain mode is parallel each filter is executed with the chain's input, and that input
		/// is returned as the output of the chain.</p>
		/// </summary>
		public virtual Object Proccess(Object input)
		{
			Object output = input;

			// With the default empty array, no filter runs and the input is returned unchanged.
			foreach (Filter filter in Filters)
			{
				Object temp = filter.Proccess(output);

				// In Sequential mode, filters f then g on x return g(f(x)). In Parallel mode, f(x)
				// and g(x) both run, their results are dropped and x is returned. A plain Filter
				// returns null, so every filter after it in Sequential mode receives null.
				if (ChainMode == FilterChainMode.Sequential) output = temp;
			}

			return output;
		}
	}


	/// <summary>
	/// Base class of the filters of a chain; descendants override the <c>Proccess(Object)</c> method.
	/// </summary>
	public class Filter : NamedParameterContainer, IFilter
	{
		private String m_Name = null;

		public Filter() {}

		public Filter(String name)
		{	Name = name; }

		/// <summary>
		/// Name of the Filter
		/// </summary>
		[XmlAttribute("id")]
		public String Name
		{
			get
			{ return this.m_Name; }
			set
			{
				if (null != value && !String.Empty.Equals(value)) this.m_Name = value; else throw new ArgumentNullException("Name", "Is null or Empty");
			}
		}

		/// <summary>
		/// Executes the filter.
		/// <p>This base implementation returns null.</p>
		/// </summary>
		public virtual Object Proccess(Object input)
		{
			return null;
		}
	}

	/// <summary>
	/// Defines the method that is used for the <c>Proccess(...)</c> method of a TypedFilter subclass.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited=true, AllowMultiple=false)]
	public class TypedMethodAttribute : Attribute
	{
		/// <summary>
		/// The setter rejects empty names, so an empty name here only means the property was never
		/// set. In that case TypedMethod finds no method.
		/// </summary>
		private String m_typedMethodName = String.Empty;

		public TypedMethodAttribute() {}

		public String TypedMethodName
		{
			get
			{ return m_typedMethodName; }
			set
			{
				if (null != value && !String.Empty.Equals(value)) this.m_typedMethodName = value; else throw new ArgumentNullException("TypedMethodName", "Is Nul or Empty");
			}
		}

	}



	/// <summary>
	/// A Filter for which the <c>Proccess(...)</c> method is redirected to a method of the subclass.
	/// <p>The actual method called at <c>Proccess(...)</c> execution is defined by a <c>TypedMethodAttribute</c> attribute
	/// on the class definition.</p>
	/// </summary>
	public abstract class TypedFilter : Filter
	{
		private TypedMethodAttribute m_typedMethodAttr = null;
		private MethodInfo m_typedMethod = null;

		public TypedFilter() {}

		private TypedMethodAttribute TypedMethodAttr
		{
			get
			{
				if (null == this.m_typedMethodAttr)
				{
					Type thisType = this.GetType();
					// Inherit is true, so an attribute on a base class applies to subclasses. The
					// result is cached per instance, not per type.
					object[] attrs = thisType.GetCustomAttributes(typeof(TypedMethodAttribute), true);
					if (0 == attrs.Length) throw new ArgumentNullException("TypedMethodName","The TypedFilter instance does not define a TypedMethodAttribute, indicating the process(..) method");
					if (attrs.Length > 1) throw new ArgumentException("TypedMethodName","The TypedMethodAttribute has been defined multiple times");
					this.m_typedMethodAttr = (TypedMethodAttribute) attrs[0];
				}
				return this.m_typedMethodAttr;
			}
		}

		private MethodInfo TypedMethod
		{
			get
			{
				if (null == this.m_typedMethod)
				{
					Type thisType = this.GetType();
					// Only public methods are found, and an overloaded name throws
					// AmbiguousMatchException. A null result is not cached and is looked up again
					// on every call.
					this.m_typedMethod = thisType.GetMethod(TypedMethodAttr.TypedMethodName);
				}
				return this.m_typedMethod;
			}
		}

		/// <summary>
		/// This implementation of the <c>Proccess(...)</c> redirects the call to the method indicated thorugh the
		/// <c>TypedMethod</c> attribute in the class declaration.
		/// </summary>
		public sealed override Object Proccess(Object input)
		{
			// The target must take one parameter that accepts input, and its return value becomes
			// the filter's output. Exceptions it throws arrive wrapped in
			// TargetInvocationException.
			return TypedMethod.Invoke(this, new Object[] { input });
		}
	}

	public enum FilterChainMode
	{
		/// <summary>
		/// Mode in which the methods are executed in the order of declaration
		/// in the filter-chain. The output of each method is the input of the next method.
		/// </summary>
		Sequential,

		/// <summary>
		/// Mode in which the methods are executed in the order of declaration
		/// in the filter-chain. Each method receives the chain's input, which is
		/// returned as the result of the method call.
		/// </summary>
		Parallel
	}

	public interface IFilter
	{
        String Name { get; set; }

        Object Proccess(object input);
	}

    /// <summary>
    /// This type of object is an IFilter that when defined as an XML filter representation (IFilterChain serialized) and then deserialized
    /// will create an object that implements the FilterChain interface.
    /// </summary>
    public interface IFilterChain : IFilter
    {
        FilterChainMode ChainMode { get; set; }
        Filter[] Filters { get; set; }
    }
}
