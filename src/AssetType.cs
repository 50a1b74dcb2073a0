using UnityEngine;

// the kinds of assets an animation frame can hold
public enum AssetType {SPRITE, HITMASK, ATTACK_HITMASK};
