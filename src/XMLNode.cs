using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A tag-keyed table whose values are strings, child XMLNodes or XMLNodeLists, read through
/// '&gt;'-separated paths.
/// </summary>
public class XMLNode : Hashtable {
	
	public XMLNode()
	{
		
	}
	
	/// <summary>
	/// XMLNodeListを返します。
	/// </summary>
	/// <param name="path">検索ノードパス [>](半角)で各階層を区切る。</param>
	/// <returns></returns>
	public XMLNodeList GetNodeList(string path) {
		return GetObject(path) as XMLNodeList;
	}
	
	/// <summary>
	/// XMLNodeを返します。
	/// </summary>
	/// <param name="path">検索ノードパス [>](半角)で各階層を区切る。</param>
	/// <returns></returns>
	public XMLNode GetNode(string path) {
		return GetObject(path) as XMLNode;
	}
	
	/// <summary>
	/// Node内のタグ値を返します。
	/// </summary>
	/// <param name="path">検索ノードパス [>](半角)で各階層を区切る。</param>
	/// <returns></returns>
	public string GetValue(string path) {
		return GetObject(path) as string;
	}
	
	/// <summary>
	/// Example "a&gt;0&gt;b": "a" yields a list, "0" picks its first node, and "b" returns that
	/// node's value. Only a list lets the walk go on; any other value, a node included, or null for
	/// a missing key, is returned at once. A path ending after a list key returns the list.
	/// </summary>
	private object GetObject(string path) {
		
		string[] s = path.Split('>');
		
		XMLNode v_Node = this;
		XMLNodeList v_NodeList = null;
		bool v_List = false; // 一度NodeList取得したらTrue
		
		for (int i = 0; i < s.Length; i++) {
			
			if (v_List) {
				
				Debug.Log ("List Mode " + i + ":" + s[i]);
				
				// パスが配列の場合、添字パスを検索する。
				v_Node = (XMLNode)v_NodeList[ int.Parse(s[i]) ];
				
				v_List = false;
				
			}else{
				Debug.Log ("!List Mode " + i + ":" + s[i]);
				
				// 取り出すオブジェクトを検索する。
				object v_temp = v_Node[ s[i] ];
				
				// XMLNodeListだったら、ListをTrueにして、次の検索は添字とする。
				if (v_temp is ArrayList) {
					v_NodeList = (XMLNodeList)v_temp;
					v_List = true;
				}else {
					return v_temp;
				}
			}
		}
		
		if (v_List) { return v_NodeList; }
		
		return v_Node;
	}
}
