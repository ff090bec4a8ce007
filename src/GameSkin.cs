/*
 * Serializable skin holding a Game's dialogs, which BuildGedi fills in.
 */
using System;

[Serializable]
public class GameSkin {
	public GameDialogs dialogs;
}
