// Replacement for Boo.Lang.Runtime (Boo's late-binding helpers): small working version written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		// ---- conversions ----

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType == null)
				return value;
			Type from = value.GetType();
			if (toType.IsAssignableFrom(from))
				return value;
			Type under = Nullable.GetUnderlyingType(toType);
			if (under != null)
				return Coerce(value, under);
			if (toType.IsEnum && IsNumeric(value))
				return Enum.ToObject(toType, Convert.ToInt64(value, Inv));
			if (IsNumericType(toType) && (IsNumeric(value) || value is Enum))
				return Convert.ChangeType(value is Enum ? Convert.ToInt64(value, Inv) : value, toType, Inv);
			if (toType.IsArray && (value is System.Array || value is UnityScript.Lang.Array))
				return ToTypedArray((IEnumerable)value, toType.GetElementType());
			if (toType == typeof(UnityScript.Lang.Array) && value is System.Array)
				return new UnityScript.Lang.Array((IEnumerable)value);
			MethodInfo conv = Dispatch.FindConversion(from, toType, true);
			if (conv != null)
				return conv.Invoke(null, new object[] { value });
			throw new InvalidCastException("Cannot coerce a " + from.FullName + " to " + toType.FullName + ".");
		}

		internal static System.Array ToTypedArray(IEnumerable items, Type elementType)
		{
			List<object> list = new List<object>();
			foreach (object o in items)
				list.Add(o);
			System.Array result = System.Array.CreateInstance(elementType, list.Count);
			for (int i = 0; i < list.Count; i++)
				result.SetValue(Coerce(list[i], elementType), i);
			return result;
		}

		public static bool ToBool(object value)
		{
			if (value == null)
				return false;
			if (value is bool)
				return (bool)value;
			if (IsNumeric(value))
				return Convert.ToDouble(value, Inv) != 0.0;
			string s = value as string;
			if (s != null)
				return s.Length > 0;
			// Types with their own truth test (a destroyed Unity object is false).
			MethodInfo conv = Dispatch.FindConversion(value.GetType(), typeof(bool), false);
			if (conv != null)
				return (bool)conv.Invoke(null, new object[] { value });
			return true;
		}

		public static bool UnboxBoolean(object value)
		{
			if (value is bool)
				return (bool)value;
			CheckUnbox(value, "Boolean");
			if (IsNumeric(value))
				return Convert.ToDouble(value, Inv) != 0.0;
			return Convert.ToBoolean(value, Inv);
		}

		public static float UnboxSingle(object value)
		{
			if (value is float)
				return (float)value;
			CheckUnbox(value, "Single");
			return Convert.ToSingle(value, Inv);
		}

		public static int UnboxInt32(object value)
		{
			if (value is int)
				return (int)value;
			CheckUnbox(value, "Int32");
			return Convert.ToInt32(value, Inv);
		}

		static void CheckUnbox(object value, string typeName)
		{
			if (value == null)
				throw new NullReferenceException("Cannot unbox null as " + typeName + ".");
			if (!(value is IConvertible) || value is DateTime || value is DBNull)
				throw new InvalidCastException("Cannot unbox a " + value.GetType().FullName + " as " + typeName + ".");
		}

		// ---- operators ----

		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + ToStringOrEmpty(rhs);
		}

		public static string op_Addition(object lhs, string rhs)
		{
			return ToStringOrEmpty(lhs) + rhs;
		}

		static string ToStringOrEmpty(object o)
		{
			return o == null ? string.Empty : o.ToString();
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs))
				return true;
			if (lhs == null || rhs == null)
			{
				// Lets a type decide what equals null (a destroyed Unity object does).
				MethodInfo op = Dispatch.FindOperator("op_Equality", lhs, rhs);
				return op != null && (bool)op.Invoke(null, new object[] { lhs, rhs });
			}
			if (IsNumeric(lhs) && IsNumeric(rhs))
				return CompareNumbers(lhs, rhs) == 0;
			if (lhs is string && rhs is string)
				return string.Equals((string)lhs, (string)rhs);
			MethodInfo eq = Dispatch.FindOperator("op_Equality", lhs, rhs);
			if (eq != null)
				return (bool)eq.Invoke(null, new object[] { lhs, rhs });
			return lhs.Equals(rhs);
		}

		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			switch (operatorName)
			{
				case "op_Equality":
					return EqualityOperator(lhs, rhs);
				case "op_Inequality":
					return !EqualityOperator(lhs, rhs);
			}
			if (operatorName == "op_Addition" && (lhs is string || rhs is string))
				return ToStringOrEmpty(lhs) + ToStringOrEmpty(rhs);
			if (IsNumeric(lhs) && IsNumeric(rhs))
			{
				switch (operatorName)
				{
					case "op_LessThan": return CompareNumbers(lhs, rhs) < 0;
					case "op_LessThanOrEqual": return CompareNumbers(lhs, rhs) <= 0;
					case "op_GreaterThan": return CompareNumbers(lhs, rhs) > 0;
					case "op_GreaterThanOrEqual": return CompareNumbers(lhs, rhs) >= 0;
				}
				return Arithmetic(operatorName, lhs, rhs);
			}
			MethodInfo op = Dispatch.FindOperator(operatorName, lhs, rhs);
			if (op != null)
			{
				ParameterInfo[] ps = op.GetParameters();
				return op.Invoke(null, new object[] { Coerce(lhs, ps[0].ParameterType), Coerce(rhs, ps[1].ParameterType) });
			}
			if (lhs is IComparable && rhs != null && lhs.GetType() == rhs.GetType())
			{
				int c = ((IComparable)lhs).CompareTo(rhs);
				switch (operatorName)
				{
					case "op_LessThan": return c < 0;
					case "op_LessThanOrEqual": return c <= 0;
					case "op_GreaterThan": return c > 0;
					case "op_GreaterThanOrEqual": return c >= 0;
				}
			}
			throw new InvalidOperationException("Operator " + operatorName + " is not defined for "
				+ TypeName(lhs) + " and " + TypeName(rhs) + ".");
		}

		static string TypeName(object o)
		{
			return o == null ? "null" : o.GetType().FullName;
		}

		// The type both numbers are brought to, as in C#/Boo arithmetic.
		static TypeCode CommonType(object a, object b)
		{
			TypeCode x = Type.GetTypeCode(a.GetType()), y = Type.GetTypeCode(b.GetType());
			if (x == TypeCode.Decimal || y == TypeCode.Decimal) return TypeCode.Decimal;
			if (x == TypeCode.Double || y == TypeCode.Double) return TypeCode.Double;
			if (x == TypeCode.Single || y == TypeCode.Single) return TypeCode.Single;
			if (x == TypeCode.Int64 || y == TypeCode.Int64 || x == TypeCode.UInt64 || y == TypeCode.UInt64
				|| x == TypeCode.UInt32 || y == TypeCode.UInt32) return TypeCode.Int64;
			return TypeCode.Int32;
		}

		static int CompareNumbers(object a, object b)
		{
			switch (CommonType(a, b))
			{
				case TypeCode.Decimal: return Convert.ToDecimal(a, Inv).CompareTo(Convert.ToDecimal(b, Inv));
				case TypeCode.Double:
				case TypeCode.Single: return Convert.ToDouble(a, Inv).CompareTo(Convert.ToDouble(b, Inv));
				default: return Convert.ToInt64(a, Inv).CompareTo(Convert.ToInt64(b, Inv));
			}
		}

		static object Arithmetic(string op, object a, object b)
		{
			switch (CommonType(a, b))
			{
				case TypeCode.Decimal: return Arithmetic(op, Convert.ToDecimal(a, Inv), Convert.ToDecimal(b, Inv));
				case TypeCode.Double: return Arithmetic(op, Convert.ToDouble(a, Inv), Convert.ToDouble(b, Inv));
				case TypeCode.Single: return Arithmetic(op, Convert.ToSingle(a, Inv), Convert.ToSingle(b, Inv));
				case TypeCode.Int64: return Arithmetic(op, Convert.ToInt64(a, Inv), Convert.ToInt64(b, Inv));
				default: return Arithmetic(op, Convert.ToInt32(a, Inv), Convert.ToInt32(b, Inv));
			}
		}

		static object Arithmetic<T>(string op, T x, T y) where T : System.Numerics.INumber<T>
		{
			switch (op)
			{
				case "op_Addition": return unchecked(x + y);
				case "op_Subtraction": return unchecked(x - y);
				case "op_Multiply": return unchecked(x * y);
				case "op_Division": return x / y;
				case "op_Modulus": return x % y;
			}
			throw new InvalidOperationException("Operator " + op + " is not defined for numbers.");
		}

		internal static bool IsNumeric(object o)
		{
			return o != null && !(o is Enum) && IsNumericType(o.GetType());
		}

		internal static bool IsNumericType(Type t)
		{
			if (t.IsEnum)
				return false;
			switch (Type.GetTypeCode(t))
			{
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
			}
			return false;
		}

		// ---- late-bound member access ----

		// target.name(args); target may be a Type for a static method.
		public static object Invoke(object target, string name, object[] args)
		{
			if (target == null)
				throw new NullReferenceException("Cannot call " + name + " on null.");
			Type type = target as Type;
			bool isStatic = type != null;
			if (!isStatic)
				type = target.GetType();
			// In this stub every call repeats the reflection lookup and overload scoring, whereas
			// Boo's RuntimeServices caches the dispatchers it builds.
			return Dispatch.InvokeMethod(type, isStatic ? null : target, name, args ?? new object[0]);
		}

		// target.name[args], e.g. entry.Value["go"]; with an empty name, target[args].
		public static object GetSlice(object target, string name, object[] args)
		{
			object container = string.IsNullOrEmpty(name) ? target : GetProperty(target, name);
			return Dispatch.GetIndexed(container, args ?? new object[0]);
		}

		public static object GetProperty(object target, string name)
		{
			if (target == null)
				throw new NullReferenceException("Cannot read " + name + " of null.");
			object value;
			if (!Dispatch.TryGetMember(target, name, out value))
				throw new MissingMemberException(target.GetType().FullName, name);
			return value;
		}
	}

	// Reflection helpers shared with UnityScript.Lang.
	internal static class Dispatch
	{
		const BindingFlags AnyStatic = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

		// op_Implicit (or, when allowed, op_Explicit) turning a 'from' into a 'to'.
		internal static MethodInfo FindConversion(Type from, Type to, bool allowExplicit)
		{
			MethodInfo found = null;
			foreach (Type t in new Type[] { from, to })
			{
				foreach (MethodInfo m in t.GetMethods(AnyStatic))
				{
					bool isImplicit = m.Name == "op_Implicit";
					if (!isImplicit && !(allowExplicit && m.Name == "op_Explicit"))
						continue;
					if (!to.IsAssignableFrom(m.ReturnType))
						continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length != 1 || !ps[0].ParameterType.IsAssignableFrom(from))
						continue;
					if (isImplicit)
						return m;
					if (found == null)
						found = m;
				}
			}
			return found;
		}

		// A user-defined binary operator on either operand's type taking both operands as they are.
		internal static MethodInfo FindOperator(string name, object lhs, object rhs)
		{
			MethodInfo best = null;
			int bestScore = int.MaxValue;
			foreach (object side in new object[] { lhs, rhs })
			{
				if (side == null)
					continue;
				foreach (MethodInfo m in side.GetType().GetMethods(AnyStatic))
				{
					if (m.Name != name)
						continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length != 2)
						continue;
					int a = Fit(lhs, ps[0].ParameterType), b = Fit(rhs, ps[1].ParameterType);
					if (a < 0 || b < 0 || a > 3 || b > 3)
						continue;
					if (a + b < bestScore)
					{
						best = m;
						bestScore = a + b;
					}
				}
			}
			return best;
		}

		static int NumericRank(Type t)
		{
			switch (Type.GetTypeCode(t))
			{
				case TypeCode.SByte:
				case TypeCode.Byte: return 1;
				case TypeCode.Int16:
				case TypeCode.UInt16: return 2;
				case TypeCode.Int32:
				case TypeCode.UInt32: return 3;
				case TypeCode.Int64:
				case TypeCode.UInt64: return 4;
				case TypeCode.Single: return 5;
				case TypeCode.Double: return 6;
				default: return 7;
			}
		}

		// How well an argument fits a parameter type: 0 exact ... larger is worse, -1 not at all.
		internal static int Fit(object arg, Type p)
		{
			if (p.IsByRef)
				p = p.GetElementType();
			if (arg == null)
				return (!p.IsValueType || Nullable.GetUnderlyingType(p) != null) ? 1 : -1;
			Type a = arg.GetType();
			if (a == p)
				return 0;
			if (p.IsAssignableFrom(a))
				return 1;
			if (RuntimeServices.IsNumericType(a) && RuntimeServices.IsNumericType(p))
			{
				int ra = NumericRank(a), rp = NumericRank(p);
				if (rp >= ra)
					return 2;
				return (ra >= 5 && rp >= 5) ? 3 : 4;
			}
			if (FindConversion(a, p, false) != null)
				return 5;
			if (p.IsArray && (arg is System.Array || arg is UnityScript.Lang.Array))
				return 6;
			return -1;
		}

		// Picks the overload of 'name' that best fits args and calls it.
		internal static object InvokeMethod(Type type, object target, string name, object[] args)
		{
			BindingFlags flags = (target == null ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.FlattenHierarchy;
			object[] callArgs;
			MethodInfo m = Select(type.GetMethods(flags | BindingFlags.Public), name, args, out callArgs);
			if (m == null)
				m = Select(type.GetMethods(flags | BindingFlags.NonPublic), name, args, out callArgs);
			if (m == null)
				throw new MissingMethodException(type.FullName, name);
			try
			{
				return m.Invoke(target, callArgs);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		internal static MethodInfo Select(MethodInfo[] methods, string name, object[] args, out object[] callArgs)
		{
			MethodInfo best = null;
			object[] bestArgs = null;
			int bestScore = int.MaxValue;
			foreach (MethodInfo m in methods)
			{
				if (m.Name != name || m.ContainsGenericParameters)
					continue;
				object[] packed;
				int score = Score(m.GetParameters(), args, out packed);
				if (score >= 0 && score < bestScore)
				{
					best = m;
					bestArgs = packed;
					bestScore = score;
				}
			}
			callArgs = null;
			if (best == null)
				return null;
			ParameterInfo[] ps = best.GetParameters();
			callArgs = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				Type pt = ps[i].ParameterType.IsByRef ? ps[i].ParameterType.GetElementType() : ps[i].ParameterType;
				object v = bestArgs[i];
				callArgs[i] = (v == Type.Missing) ? ps[i].DefaultValue : RuntimeServices.Coerce(v, pt);
			}
			return best;
		}

		// Lays args out over the parameters (optional ones and a params array included) and scores the fit.
		static int Score(ParameterInfo[] ps, object[] args, out object[] laid)
		{
			laid = null;
			int n = ps.Length;
			bool hasParams = n > 0 && ps[n - 1].IsDefined(typeof(ParamArrayAttribute), false);
			// Normal form.
			if (args.Length <= n)
			{
				object[] l = new object[n];
				int score = 0;
				bool ok = true;
				for (int i = 0; i < n && ok; i++)
				{
					if (i < args.Length)
					{
						int f = Fit(args[i], ps[i].ParameterType);
						if (f < 0) ok = false;
						score += f;
						l[i] = args[i];
					}
					else if (ps[i].IsOptional)
					{
						l[i] = Type.Missing;
						score += 1;
					}
					else if (hasParams && i == n - 1)
					{
						l[i] = System.Array.CreateInstance(ps[i].ParameterType.GetElementType(), 0);
						score += 1;
					}
					else
						ok = false;
				}
				if (ok)
				{
					laid = l;
					return score;
				}
			}
			// Expanded params form.
			if (hasParams && args.Length >= n - 1)
			{
				Type et = ps[n - 1].ParameterType.GetElementType();
				object[] l = new object[n];
				int score = 10;
				for (int i = 0; i < n - 1; i++)
				{
					int f = Fit(args[i], ps[i].ParameterType);
					if (f < 0) return -1;
					score += f;
					l[i] = args[i];
				}
				System.Array rest = System.Array.CreateInstance(et, args.Length - (n - 1));
				for (int i = n - 1; i < args.Length; i++)
				{
					int f = Fit(args[i], et);
					if (f < 0) return -1;
					score += f;
					rest.SetValue(RuntimeServices.Coerce(args[i], et), i - (n - 1));
				}
				l[n - 1] = rest;
				laid = l;
				return score;
			}
			return -1;
		}

		// Field or property 'name' of target (public first, then non-public).
		internal static bool TryGetMember(object target, string name, out object value)
		{
			Type type = target.GetType();
			foreach (BindingFlags vis in new BindingFlags[] { BindingFlags.Public, BindingFlags.NonPublic })
			{
				BindingFlags flags = vis | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
				PropertyInfo p = null;
				foreach (PropertyInfo pi in type.GetProperties(flags))
				{
					if (pi.Name == name && pi.GetIndexParameters().Length == 0 && pi.CanRead)
					{
						p = pi;
						break;
					}
				}
				if (p != null)
				{
					value = p.GetValue(target, null);
					return true;
				}
				for (Type t = type; t != null; t = t.BaseType)
				{
					FieldInfo f = t.GetField(name, vis | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
					if (f != null)
					{
						value = f.GetValue(target);
						return true;
					}
				}
			}
			value = null;
			return false;
		}

		// container[args]
		internal static object GetIndexed(object container, object[] args)
		{
			if (container == null)
				throw new NullReferenceException("Cannot index null.");
			if (args.Length == 1)
			{
				IDictionary dict = container as IDictionary;
				if (dict != null)
					return dict[args[0]];
				if (RuntimeServices.IsNumeric(args[0]))
				{
					int i = RuntimeServices.UnboxInt32(args[0]);
					string s = container as string;
					if (s != null)
						return s[i];
					IList list = container as IList;
					if (list != null)
						return list[i];
				}
			}
			System.Array arr = container as System.Array;
			if (arr != null)
			{
				int[] idx = new int[args.Length];
				for (int i = 0; i < args.Length; i++)
					idx[i] = RuntimeServices.UnboxInt32(args[i]);
				return arr.GetValue(idx);
			}
			List<MethodInfo> getters = new List<MethodInfo>();
			foreach (PropertyInfo p in container.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				MethodInfo g = p.GetGetMethod();
				if (g != null && p.GetIndexParameters().Length > 0)
					getters.Add(g);
			}
			object[] callArgs;
			MethodInfo getter = Select(getters.ToArray(), getters.Count > 0 ? getters[0].Name : "", args, out callArgs);
			if (getter == null)
				throw new MissingMemberException(container.GetType().FullName, "Item");
			return getter.Invoke(container, callArgs);
		}
	}
}
