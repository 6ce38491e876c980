/*
 * IfHigher is the only save style, and the achievement identifiers take values 0 to 8 in declared
 * order.
 */
using UnityEngine;

public enum AchievementSaveStyles
{
    IfHigher,
}

public enum AchievementTypes
{
    achievement_points,
    achievement_128,
    achievement_4096,
    achievement_fives,
    achievement_kisses,
    achievement_plates,
    achievement_allawesome,
    achievement_68kisses,
    achievement_keyendurance
}
