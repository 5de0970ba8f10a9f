// Stand-in for Boo's runtime library (Boo.Lang.Runtime.RuntimeServices): only the members the scripts call.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object op_Addition (String left, String right)
        {
            return left + right;
        }

        public static object Coerce (object value, Type toType)
        {
            return (value == null || toType.IsInstanceOfType(value)) ? value : Convert.ChangeType(value, toType);
        }
    }
}
