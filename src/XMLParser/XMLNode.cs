/*
 * Builds a tree of dictionaries keyed by string whose values include strings, child XMLNode
 * objects and XMLNodeList lists, and reads it by dotted paths. GetNode, GetNodeList and GetValue
 * all route through GetObject and cast with as, so a wrong type yields null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace XMLParser
{
    [System.Serializable]
    public class XMLNode : Dictionary<string, object>
    {
        public XMLNode()
            : base()
        { }

        public XMLNode GetNode(string path)
        {
            return GetObject(path) as XMLNode;
        }

        public XMLNodeList GetNodeList(string path)
        {
            return GetObject(path) as XMLNodeList;
        }

        /// <summary>
        /// After a list, the next segment is parsed as an integer index: "a.0.b" reads key a, takes
        /// element 0, then key b. A non-list value returns at once, even with segments left.
        /// </summary>
        private object GetObject(string path)
        {
            string[] members = path.Split(new char[] { '.' });
            XMLNode node = this;
            XMLNodeList nodeList = null;

            bool bInList = false;

            object obj = null;
            for (int i = 0; i < members.Length; ++i)
            {
                if (bInList)
                {
                    obj = nodeList[int.Parse(members[i])];
                    node = obj as XMLNode;
                    bInList = false;
                    continue;
                }

                // Goes through this class's indexer, so a missing key is added as null and ends
                // the walk.
                obj = node[members[i]];

                if (obj is XMLNodeList)
                {
                    nodeList = obj as XMLNodeList;
                    bInList = true;
                }
                else
                {
                    return obj;
                }
            }

            // A path ending on a list returns the list; one ending on an index returns that
            // element.
            return bInList ? nodeList : node;
        }

        public string GetValue(string path)
        {
            return GetObject(path) as string;
        }

        /// <summary>
        /// Hides the Dictionary indexer only where the static type is XMLNode: reading a missing
        /// key adds it as null instead of throwing.
        /// </summary>
        public object this[string key]
        {
            get
            {
                if (!this.ContainsKey(key))
                {
                    base.Add(key, null);
                }

                return base[key];
            }

            set
            {
                if (!this.ContainsKey(key))
                {
                    base.Add(key, value);
                }

                base[key] = value;
            }
        }
    }

    [System.Serializable]
    public class XMLNodeList : List<XMLNode>
    {
        public XMLNodeList()
            : base()
        { }

        public void Push(XMLNode node)
        {
            this.Add(node);
        }

        /// <summary>
        /// Takes from the end, so with Push the list acts as a stack; empty gives null.
        /// </summary>
        public XMLNode Pop()
        {
            if (this.Count == 0)
            {
                return null;
            }

            XMLNode node = this[this.Count - 1];
            this.RemoveAt(this.Count - 1);
            return node;
        }
    }
}
