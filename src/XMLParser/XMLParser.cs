using System.Xml;

namespace XMLParser
{
    /// <summary>
    /// Turns XML text into XMLNodes: the node of the document element holds each attribute's value
    /// under the attribute's name and the child elements, by tag name, in XMLNodeLists; so
    /// "Text.0.Node" reaches the Node elements under the first Text element.
    /// </summary>
    public class XMLParser
    {
        public XMLNode Parse(string content)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(content);
            return Convert(document.DocumentElement);
        }

        private static XMLNode Convert(XmlElement element)
        {
            XMLNode node = new XMLNode();
            foreach (XmlAttribute attribute in element.Attributes)
            {
                node[attribute.Name] = attribute.Value;
            }
            foreach (XmlNode child in element.ChildNodes)
            {
                XmlElement childElement = child as XmlElement;
                if (childElement == null) continue;
                XMLNodeList list = node[childElement.Name] as XMLNodeList;
                if (list == null)
                {
                    list = new XMLNodeList();
                    node[childElement.Name] = list;
                }
                list.Push(Convert(childElement));
            }
            return node;
        }
    }
}
