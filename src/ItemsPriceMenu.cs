/*
 * Static price tables for shop items, indexed by item number, plus an increasing table of gym
 * upgrade levels. Index 0 costs nothing in most tables. The tattoo table has no free entry, and
 * the enemy unlock table is free only at its last index.
 */
using UnityEngine;

public class itemsPriceMenu {

    public static int[] glovePrice = { 0, 60, 70, 100, 100, 100 };

    public static int[] beardPrice = { 0, 70, 80, 100, 100, 100 };

    public static int[] moustachePrice = { 0, 60, 60, 100, 100, 100 };

    public static int[] shortsPrice = { 0, 80, 80, 100, 100, 100 };

    public static int[] tattoosPrice = { 70, 70, 70, 100, 100, 200 };

    public static int[] skinPrice = { 0, 150, 200 }; 

    public static int[] hairPrice = { 0, 70, 80, 100, 120, 120 };

    public static int[] playerGymUpgradeLevel = { 0, 15, 30, 45, 70, 100, 120, 150, 200, 210, 250 };

    public static int[] shoesPrice = { 0, 80, 80, 100, 100, 100};

    public static int[] unlockEnemyPrice = {70, 70, 60, 60, 60, 50, 50, 50, 0};
}
