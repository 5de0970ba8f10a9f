// Stand-in for UnityScript's runtime library (UnityScript.Lang): Array and UnityRuntimeServices, only the members the
// scripts call.
using System;
using System.Collections;

namespace UnityScript.Lang
{
    public class Array : ArrayList
    {
        public Array () {}

        public Array (params object[] items) : base(items) {}

        public int length
        {
            get { return this.Count; }
        }

        public virtual void push (object value)
        {
            this.Add(value);
        }

        public virtual void Push (object value)
        {
            this.Add(value);
        }
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator (object list)
        {
            return new ListWalk((IList)list);
        }

        // Writes the value into the slot the walk stands on.
        public static void Update (IEnumerator walk, object value)
        {
            ListWalk w = (ListWalk)walk;
            w.list[w.index] = value;
        }

        class ListWalk : IEnumerator
        {
            public IList list;
            public int index = -1;

            public ListWalk (IList list)
            {
                this.list = list;
            }

            public object Current
            {
                get { return this.list[this.index]; }
            }

            public bool MoveNext ()
            {
                return ++this.index < this.list.Count;
            }

            public void Reset ()
            {
                this.index = -1;
            }
        }
    }
}
