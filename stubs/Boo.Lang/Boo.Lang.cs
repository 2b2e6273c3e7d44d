// Stand-in for the Boo runtime that UnityScript-converted scripts call (Boo.Lang.dll is not on this machine):
// only the members the scripts use.
using System;

namespace Boo.Lang
{
    public interface ICallable
    {
        object Call(object[] args);
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
        public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }

        /// <summary>Reference equality for objects, value equality for boxed values and strings.</summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == null || rhs == null) return lhs == rhs;
            return ReferenceEquals(lhs, rhs) || lhs.Equals(rhs);
        }

        public static int UnboxInt32(object value) { return Convert.ToInt32(value); }

        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, toType);
        }
    }
}
