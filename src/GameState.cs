/// <summary>
/// The screen the game is on; LevelSniper's back key and the stores switch on it.
/// </summary>
public enum GameState {
	GAMEMENU,
	GAMELEVEL,
	GAMESHOP,
	GAMESETTING,
	GAMESWITCHWEAPONS,
	GAMESTORE,
	GAMERANK,
	GAMEPLAY,
	GAMEOVER,
	GAMEEXIT
}
