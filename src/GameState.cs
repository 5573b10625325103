/// <summary>
/// Game state enumeration whose only value is Main.
/// </summary>
public enum GameState{Main};
