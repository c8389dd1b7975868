using System.Xml;

/// <summary>
/// Parses XML text into the tree that XMLNode.GetObject reads: a node's child elements under their tag
/// name as an XMLNodeList of XMLNodes, an element's text under "_text" and its attributes under "@name".
/// </summary>
public class XMLParser {

	public XMLNode Parse(string content) {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(content);
		XMLNode root = new XMLNode();
		AddChildren(root, doc);
		return root;
	}

	private void AddChildren(XMLNode node, XmlNode source) {
		string text = string.Empty;
		foreach (XmlNode child in source.ChildNodes) {
			if (child is XmlElement) {
				XMLNode childNode = new XMLNode();
				foreach (XmlAttribute attr in child.Attributes) {
					childNode["@" + attr.Name] = attr.Value;
				}
				AddChildren(childNode, child);
				XMLNodeList list = node[child.Name] as XMLNodeList;
				if (list == null) {
					list = new XMLNodeList();
					node[child.Name] = list;
				}
				list.Push(childNode);
			} else if (child is XmlText || child is XmlCDataSection) {
				text += child.Value;
			}
		}
		if (source is XmlElement) {
			node["_text"] = text;
		}
	}
}
