/*
 * Holds a named, identified list of statement strings in a RandomList, which the constructor
 * creates empty.
 */
using System.Xml.Serialization;
using UnityEngine;



public class StatementSet {
	public string id;
	public string name;

	public RandomList<string> statements;

	public StatementSet () {
		statements = new RandomList<string>();
	}
}
