// Stand-in for the UnityScript runtime that converted scripts call (UnityScript.Lang.dll is not on this machine):
// the growable JavaScript-style Array and the length helpers.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();

        public int length { get { return items.Count; } }

        /// <summary>Reading past the end gives null; writing past the end grows the array, as in JavaScript.</summary>
        public object this[int index]
        {
            get { return index >= 0 && index < items.Count ? items[index] : null; }
            set
            {
                while (items.Count <= index) items.Add(null);
                items[index] = value;
            }
        }

        public void Add(object value) { items.Add(value); }
    }

    public static class Extensions
    {
        public static int get_length(string s) { return s.Length; }
        public static int get_length(System.Array a) { return a.Length; }
    }
}
