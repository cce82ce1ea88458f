/*
 * Reflection helpers that load types from assemblies by name, create instances, invoke methods,
 * and read or write public properties from string values. SetPropertyValue converts text through
 * the target type's static Parse(string), and SetProperties and the descriptor classes build on
 * it. The InvokeMethod overloads funnel into one that creates an instance through CreateType
 * before calling the method. The catch blocks rethrow with throw;, which keeps the original stack
 * trace.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;

namespace brireLix.Common.Utils
{
	/// <summary>
	/// Summary description for TypeUtilities.
	/// </summary>
	public class TypeUtils
	{
		#region methods
		/// <summary>
		/// True when the named public property exists and a propertyType value can be assigned to
		/// it: an object property accepts string, but a string property does not accept object.
		/// </summary>
		public static bool HasProperty(string propertyName, Type propertyType, object _instance)
		{
            try {
                Type classType  = _instance.GetType();
                PropertyInfo pi = classType.GetProperty(propertyName);

                if (pi == null)
                    return false;

                return pi.PropertyType.IsAssignableFrom(propertyType);

            } catch(Exception e) {
                throw;
            } 
        }

		public static object GetPropertyValue(string propertyName, Type propertyType, object _instance)
		{
            try {
                Type classType  = _instance.GetType();
                PropertyInfo pi = classType.GetProperty(propertyName);

                return pi.GetValue(_instance,null);

            } catch(Exception e) {
                throw;
            } 
        }
        
		/// <summary>
		/// Strict form: a property that cannot be found throws ArgumentException.
		/// </summary>
		public static void SetPropertyValue(string propertyName, string propertyValue, object _instance)
		{
			SetPropertyValue(propertyName, propertyValue, _instance, true);
		}

		public static void SetPropertyValue(string propertyName, string propertyValue, object _instance, bool throwError)
		{
            try {
                Type classType  = _instance.GetType();
                PropertyInfo pi = classType.GetProperty(propertyName);

                if (null == pi) 
                {
                    if (throwError)
                        throw new ArgumentException(string.Format("Property {0} could not be located on Type: {1}", 
                            propertyName,classType.ToString()),"propertyName");
                    return;
                }

                Type propType = pi.PropertyType;

                // string just needs to be set, no conversion required
                if (propType.Equals(typeof(string)))
                {
                    // Strings are stored as given, null included.
                    pi.SetValue(_instance, propertyValue, null);
                    return;
                }

                // determine the type and locate the Parse method
                MethodInfo parseMethod = propType.GetMethod("Parse", new Type[] { typeof(string) });
                               
                // Property types without a Parse(string) method are skipped silently.
                if (null != parseMethod)
                {
                    object propertyObjValue = null;
                    try {
                        // An int property with "42" calls Int32.Parse and stores 42, while "abc"
                        // or null makes Parse throw.
                        propertyObjValue = parseMethod.Invoke(null, new object[] { propertyValue });
                    // a malformed value is ignored and the property is left unchanged
                    } catch {
                        return;
                    }
                    // attach
                    pi.SetValue(_instance, propertyObjValue, null);
                }                
            } catch(Exception e) {
                throw;
            } 

        }

		/// <summary>
		/// Sets all matching properties on NameValueCollection to the instance object
		/// </summary>
		/// <param name="parameters"></param>
		/// <param name="instance"></param>
		public static void SetProperties(NameValueCollection parameters, object instance)
		{
			try 
			{
				Type type = instance.GetType();
				PropertyInfo[] props = type.GetProperties();

				foreach(PropertyInfo prop in props)
				{
					string propName  = prop.Name;
					// NameValueCollection lookups ignore case by default and join repeated keys
					// with commas; properties without an entry keep their values.
					string propValue = parameters[ propName ];

					if (null!=propValue) SetPropertyValue(propName, propValue, instance);
				}

			} 
			catch(Exception e) 
			{
				throw;
			} 
		}
		
		/// <summary>
		/// An unrecognised memberType returns the empty array; a field or property that cannot be
		/// found throws ArgumentException.
		/// </summary>
		public object[] GetCustomAtributesFor(object _instance, MemberType memberType, string memberName, Type attributeType)
		{
			try 
			{
				Type classType = _instance.GetType();
				
				object[] retval = new object[0];

				switch (memberType)
				{
					case MemberType.CLASS : 
						retval = classType.GetCustomAttributes(attributeType, true);
						break;

					case MemberType.FIELD : 
						FieldInfo fi = classType.GetField(memberName);

						if (null == fi) throw new ArgumentException(string.Format("Could not locate Field: {0}", memberName));

						retval = fi.GetCustomAttributes(attributeType, true);
						break;

					case MemberType.PROPERTY : 
						PropertyInfo pi = classType.GetProperty(memberName);

						if (null == pi) throw new ArgumentException(string.Format("Could not locate Property: {0}", memberName));

						retval = pi.GetCustomAttributes(attributeType, true);
						break;
				}

				return retval;
			} 
			catch(Exception e) 
			{
				throw;
			} 
		}

		/// <summary>
		/// Assembly.Load throws if the assembly cannot be found, while an unknown class name makes
		/// GetType return null.
		/// </summary>
		public static Type GetType(string className, string assemblyName)
		{
			try 
			{
				Assembly assembly  = Assembly.Load(assemblyName);
				return assembly.GetType(className);
			} 
			catch(Exception e)
			{
				throw;
			} 
		}
		
		public static object CreateType(string className, string assemblyName)
		{
			try 
			{
				Assembly assembly  = Assembly.Load(assemblyName);
				// Matches the class name ignoring case and uses its public parameterless
				// constructor; null here means no such type was found.
				object inst = assembly.CreateInstance(className, true);

				if (null == inst) 
					throw new ArgumentException(string.Format("Could not create type: {0} from Assembly: {1}", className, assemblyName));

				return inst;
			} 
			catch(Exception e) 
			{
				throw;
			} 
		}

		public static object CreateType(string className, string assemblyName, object[] constructorParams)
		{
			try 
			{
				Type classType = GetType(className, assemblyName);
				// The runtime type of each argument is used to look up the constructor, so every
				// argument must be non-null.
				Type[] paramTypes = new Type[constructorParams.Length];
				int i = 0;
				foreach(object paramValue in constructorParams)
				{
					paramTypes[i] = paramValue.GetType();
					i++;
				}

				ConstructorInfo constructorInfo = classType.GetConstructor(paramTypes);

				if (null == constructorInfo) 
					throw new ArgumentException(string.Format("Could not find a matching Constructor, for Type: {0}", className));

				return constructorInfo.Invoke(constructorParams);
			} 
			catch(Exception e) 
			{
				throw;
			} 
		}
		
		/// <summary>
		/// Chains down to the full overload with no method or constructor arguments, so the class
		/// is built with its parameterless constructor.
		/// </summary>
		public static object InvokeMethod(string className, string assemblyName, string methodName)
		{
			return InvokeMethod(className, assemblyName, methodName, null);
		}

		public static object InvokeMethod(string className, string assemblyName, string methodName, object[] methodParams)
		{
			return InvokeMethod(className, assemblyName, null, methodName, methodParams);
		}

		public static object InvokeMethod(string className, string assemblyName, object[] constructorParams, string methodName, object[] methodParams)
		{
			try 
			{
				Type   classType       = GetType(className, assemblyName);
				object instantiatedObj = null;

				// Construction failures are swallowed, leaving a null target so static methods can
				// still be called; an instance method then fails inside InvokeMember.
				try 
				{
					if (null!=constructorParams) 
						instantiatedObj = CreateType(className, assemblyName, constructorParams);
					else
						instantiatedObj = CreateType(className, assemblyName);
				}
				catch 
				{
				}

				// A null methodParams calls the method with no arguments.
				return classType.InvokeMember(methodName, BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.InvokeMethod, null, instantiatedObj, methodParams);
			} 
			catch(Exception e) 
			{
				throw;
			} 
		}

		#endregion methods
	}

	/// <summary>
	/// Selects which member GetCustomAtributesFor reads attributes from; values are 0, 1 and 2 in
	/// declaration order.
	/// </summary>
	public enum MemberType : int
	{
		CLASS,    
		PROPERTY,    
		FIELD			
	}
}
