// Stand-in for the UnityScript runtime (Boo.Lang, UnityScript.Lang), which the converted scripts
// call and no package registry serves. Not the runtime; see README.md.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>UnityScript's + with a string on the left: the value's text appended.</summary>
        public static string op_Addition(string lhs, object rhs)
        {
            return lhs + rhs;
        }
    }
}

namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(Array array)
        {
            return array.Length;
        }
    }
}
