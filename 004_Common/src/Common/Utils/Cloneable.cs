/*
 * Base class giving two ways to copy an object: Clone rebuilds it by reflection, and CloneBinary
 * round-trips it through binary serialization.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace brireLix.Common.Utils
{
	[Serializable]
	public abstract class Cloneable
	{
		public object Clone()
		{
			Type thisType = this.GetType();

			// Clone needs a public parameterless constructor on the runtime type.
			ConstructorInfo ci = thisType.GetConstructor( Type.EmptyTypes ); // パラメータ無しのコンストラクタ
			object newObject = ci.Invoke( null );
			
			// プロパティの複製
			PropertyInfo[] props = thisType.GetProperties();
			foreach( PropertyInfo prop in props )
			{
				object currentVal = prop.GetValue( this, null );
				// Only Cloneable values are copied deeply; any other value, arrays and collections
				// included, is shared with the original.
				object cloneObj = currentVal is Cloneable ? ((Cloneable)currentVal).Clone() : currentVal ; // Cloneableの場合は再帰的に複製する
				if( prop.CanWrite ) prop.SetValue( newObject, cloneObj, null );
			}
			
			// フィールドの複製
			FieldInfo[] finfos = thisType.GetFields();
			foreach( FieldInfo info in finfos )
			{
				object currentVal = info.GetValue(this);
				object cloneObj = currentVal is Cloneable ? ((Cloneable)currentVal).Clone() : currentVal ; // Cloneableの場合は再帰的に複製する
				info.SetValue( newObject, cloneObj );
			}

			// 複製結果をreturn
			return newObject;
		}

		/// <summary>
		/// The whole object graph is copied, so every object reachable from instance must be
		/// serializable.
		/// </summary>
		public static object CloneBinary (object instance)
		{
			IFormatter   ifm = new BinaryFormatter ();
			MemoryStream m   = new MemoryStream ();

			ifm.Serialize (m, instance);
			m.Position = 0;

			return ifm.Deserialize (m);
		}
	}
}
