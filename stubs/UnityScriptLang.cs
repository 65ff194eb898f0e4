// Stand-in for UnityScript.Lang's Array, the growable JavaScript-style array Unity's scripts use.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();
        public int length => items.Count;
        public void Push(object value) => items.Add(value);

        /// <summary>A typed array with the same elements.</summary>
        public System.Array ToBuiltin(System.Type type)
        {
            var result = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++) result.SetValue(items[i], i);
            return result;
        }
    }
}
