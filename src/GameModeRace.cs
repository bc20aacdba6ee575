/*
 * Declares an empty game mode whose behaviour all comes from GameMode.
 */
using UnityEngine;

public class GameModeRace : GameMode {
}
