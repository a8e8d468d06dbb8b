/// <summary>
/// Match states, in the order of GameManager.ChangeGameState's switch.
/// </summary>
public enum GameState{
    GamePlay,MainMenu,Pause,GameOver,Goal,OutOfBound
}

public enum GameMode{
    OnePlayer,TwoPlayer
}

public enum Team{
    Left,Right
}

public enum Role{
    Striker,Goalkeeper
}

public enum ScaleType{
    Width,Both
}
