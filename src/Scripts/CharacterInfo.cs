/*
 * Shared health pools: OnHit subtracts damage, and BossAbilities destroys the boss below zero.
 */
using UnityEngine;

public static class CharacterInfo
{
    public static int playerLife = 10;
    public static int bossLife = 50;
}
