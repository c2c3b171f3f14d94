/// <summary>
/// States, dive directions, sound ids; MUSIC_TYPE order sets each clip's slot in
/// SoundManager.clipList.
/// </summary>
public enum GAME_STATE
{
    Ready,
    Title,
    IngamePlay,
    IngameEnd,
}

public enum PLAY_DIRECT
{
    Down,
    Up,
}

public enum MUSIC_TYPE
{
    BGM_Main,
    BGM_Treasure,
    Drop,
    Treasure,
    GameOver,
}

public enum PANEL_EFF
{
    Normal,
}

public enum PANEL_TYPE
{
}
