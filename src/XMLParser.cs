using System.Xml;

/// <summary>
/// Reads XML into XMLNodes: attributes under "@name", text under "_text", and child elements in
/// an XMLNodeList under their element name. The returned node holds the document's root element.
/// </summary>
public class XMLParser {

	public XMLNode Parse(string content) {
		XmlDocument document = new XmlDocument();
		document.LoadXml(content);
		XMLNode root = new XMLNode();
		AddChildren(root, document);
		return root;
	}

	static void AddChildren(XMLNode node, XmlNode xml) {
		foreach (XmlNode child in xml.ChildNodes) {
			if (child is XmlElement) {
				XMLNode childNode = new XMLNode();
				foreach (XmlAttribute attribute in child.Attributes) {
					childNode["@" + attribute.Name] = attribute.Value;
				}
				AddChildren(childNode, child);
				XMLNodeList list = node[child.Name] as XMLNodeList;
				if (list == null) {
					list = new XMLNodeList();
					node[child.Name] = list;
				}
				list.Push(childNode);
			} else if (child is XmlText || child is XmlCDataSection) {
				node["_text"] = (node["_text"] as string) + child.Value;
			}
		}
	}
}
