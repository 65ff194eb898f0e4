// Stand-in for the Boo.Lang runtime that Unity's converted scripts call: string concatenation and
// Boo's equality, which compares numbers by value whatever their type.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
        public static string op_Addition(string lhs, object rhs) => lhs + rhs;

        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs is IConvertible a && rhs is IConvertible b && !(lhs is string) && !(rhs is string))
                return Convert.ToDouble(a) == Convert.ToDouble(b);
            return Equals(lhs, rhs);
        }
    }
}
