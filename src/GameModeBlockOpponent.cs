/*
 * Game mode that adds nothing, so every hook keeps its base default.
 */
using UnityEngine;

public class GameModeBlockOpponent : GameMode {
    
}
