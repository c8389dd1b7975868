/*
 * A stack of XMLNode items: Push appends and returns the new Count, Pop takes the last.
 */
using System.Collections;

public class XMLNodeList : ArrayList {
	public XMLNodeList()
	{
	}
	
	public XMLNode Pop() {
		XMLNode v_node = (XMLNode)this[Count - 1];
		Remove(v_node);
		return v_node;
	}
	
	public int Push (XMLNode item) {
		Add(item);
		return Count;
	}
}
