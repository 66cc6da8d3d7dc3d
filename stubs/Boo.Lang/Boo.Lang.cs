// Stand-in for Boo.Lang, the Boo runtime that compiled UnityScript calls: ICallable, Hash and RuntimeServices.
using System;
using System.Collections;
using System.Reflection;

namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}

	public class Hash : Hashtable
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (IsNumber(value) && (toType.IsPrimitive || toType == typeof(decimal))) return Convert.ChangeType(value, toType);
			foreach (Type t in new Type[] { value.GetType(), toType })
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
					if (m.Name == "op_Implicit" && m.ReturnType == toType && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
						return m.Invoke(null, new object[] { value });
			return value;
		}

		public static char UnboxChar(object value) { return ((IConvertible)value).ToChar(null); }

		static bool IsNumber(object o)
		{
			switch (Type.GetTypeCode(o.GetType()))
			{
				case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return true;
			}
			return false;
		}
	}
}
