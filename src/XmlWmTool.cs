/*
 * Loads a Resources TextAsset by name and parses its text into an XMLNode tree. A missing asset
 * makes ToString throw.
 */
using UnityEngine;

#region << C# METHOD >>
public class XmlWmTool 
{
	#region << ETC >>

	public static XMLNode GetXmlNode(string fileName)
	{
		TextAsset textAsset = Resources.Load(fileName) as TextAsset;
        string xmlStr = textAsset.ToString();
		
		XMLParser parser = new XMLParser();
		
		return parser.Parse(xmlStr);
	}
	
	#endregion
}
#endregion
