/*
 * Helpers that use reflection to read or write non-public instance fields and properties, and to
 * call non-public instance methods, on any object by name. Each lookup uses the object's runtime
 * type with NonPublic and Instance flags, so public, static, or base-class private members are not
 * found.
 */
using System.Reflection;

namespace ObroVik.AddIns.XLCombineRows
{
	[System.Runtime.InteropServices.ComVisible(false)]
	internal static class Extensions
	{
		public static void SetField(this object obj, string fieldName, object value)
		{
			obj.GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(obj, value);
		}

		public static object GetField(this object obj, string fieldName)
		{
			return obj.GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
		}

		public static object GetProperty(this object obj, string propertyName)
		{
			return obj.GetType().GetProperty(propertyName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj, null);
		}

		public static void SetProperty(this object obj, string propertyName, object value)
		{
			obj.GetType().GetProperty(propertyName, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(obj, value, null);
		}

		public static object InvokeMethod(this object obj, string methodName, params object[] args)
		{
			// Unlike the field and property helpers, InvokeMember throws MissingMethodException
			// when no match is found, and it uses the types of args to choose between overloads.
			return obj.GetType().InvokeMember(methodName, BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic, null, obj, args);
		}
	}
}
