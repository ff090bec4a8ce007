/*
 * ArrayList of nodes used as a stack. Pop on an empty list throws, and Push returns the new count.
 */
using System.Collections;

public class XMLNodeList : ArrayList
{
	public XMLNodeList()
	{
	}
	
	public XMLNode Pop()
	{
		XMLNode returnValue = null;
		returnValue = (XMLNode) this[ Count - 1 ];
		Remove( returnValue );
		return returnValue;
	}

	public int Push( XMLNode item )
	{
		Add( item );
		return Count;
	}
}
