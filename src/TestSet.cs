/*
 * Models a node in a tree of test sets. Each set holds child sets and tests and keeps a reference
 * to its parent, which is null at the root. Both constructors create empty lists, so subsets and
 * tests are not null after construction.
 */
using System.Collections.Generic;
using ralvono;



public class TestSet {
	public string id;
	public TestSet parent;
	public string type;
	public List<TestSet> subsets;
	public List<Test> tests;
	public string ord;
	public string name;

	public TestSet () {
		this.subsets = new List<TestSet>();
		this.tests = new List<Test>();
	}

	public TestSet (string id, TestSet parent, string type, string ord, string name) {
		this.subsets = new List<TestSet>();
		this.tests = new List<Test>();
		this.id = id;
		this.parent = parent;
		this.type = type;
		this.ord = ord;
		this.name = name;
	}

	public bool hasSubsets () {
		return this.subsets.Count > 0;
	}
}
