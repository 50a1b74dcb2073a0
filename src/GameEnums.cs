/*
 * Shared enums for difficulty, match rules, hit kinds, text anchoring and round outcomes.
 */
using UnityEngine;

/// <summary>
/// AI.setDifficulty treats NOT_SELECTED like HARD.
/// </summary>
public enum GameDifficulty {NOT_SELECTED, EASY, NORMAL, HARD};

public enum GameRules {NOT_SELECTED, BEST_OF_3, BEST_OF_5, SLIDER_FIGHT, HIGHEST_SCORE};

/// <summary>
/// NONE and BLOCKING count as non-attacks in collision and duck checks.
/// </summary>
public enum HitType {NONE, BLOCKING, NO_ANIM, FACE, HIGH, MID, KNOCKBACK_HIGH, KNOCKBACK_MID};

public enum PageAnchor {LEFT, RIGHT, CENTER};

public enum roundResult {PLAYER_A_WINS, PLAYER_B_WINS, DRAW, NOT_OVER};
