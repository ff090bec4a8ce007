/*
 * XML tree stored in a Hashtable and walked by paths such as "a>b>0>c". Names index into the
 * table; after a list, the next segment is parsed as an integer index. The typed getters cast with
 * as, so a type mismatch returns null.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

public class XMLNode : Hashtable
{
	public XMLNode()
	{
		
	}
		
	public XMLNodeList GetNodeList( string path )
	{
		return GetObject(path) as XMLNodeList;
	}
	
	public XMLNode GetNode( string path )
	{
		return GetObject(path) as XMLNode;
	}
	
	public string GetValue( string path )
	{
		return GetObject(path) as string;
	}
	
	private object GetObject( string path )
	{
		string[] nodePath = path.Split ('>');
		XMLNode current = this;
		XMLNodeList currentNodeList = null;
		bool isList = false;
		
		for(int i = 0; i < nodePath.Length; i++)
		{
			if( isList )
			{
				current = (XMLNode) currentNodeList[ int.Parse( nodePath[i] ) ];
				isList = false;
			}
			else
			{
				// A non-list value is returned at once, even if segments remain. A path ending on
				// a list returns the list itself.
				object currentObject = current[nodePath[i]];
				if( currentObject is ArrayList )
				{
					isList = true;
					currentNodeList = (XMLNodeList) currentObject;
				}
				else
				{
					return currentObject;
				}
			}
		}
		
		if( isList )
			return currentNodeList;

		return current;
	}
}
