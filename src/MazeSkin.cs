/*
 * Serializable maze skin holding only the maze parameters, which BuildMaze fills in.
 */
using System;

[Serializable]
public class MazeSkin {
	public MazeSkinMazeParams mazeParams;
}
