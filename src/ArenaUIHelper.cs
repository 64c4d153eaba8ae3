using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// Names, limits and the ladder layout the arena windows show.
/// </summary>
public static class ArenaUIHelper
{
    // The ladder spans this height, top down; opponents and the gamer stand at even steps by rank, left and right of the middle.
    const float LadderHeight = 1400f;
    const float LadderMiddleX = 375f;
    const float LadderSideX = 150f;

    private static int rankStatus = -1;

    /// <summary>
    /// The shown name of an arena group (its translation key is ArenaGroup_ and the group).
    /// </summary>
    public static string GetGroupName(string group)
    {
        return TranslationHelper.Translate("ArenaGroup_" + group);
    }

    /// <summary>
    /// Special challenges a day come from the technology buff of arena challenges.
    /// </summary>
    public static int GetMaxArenaSpecialChallengeTimes(LocalGamer gamer)
    {
        return TechnologyHelper.GetTechBuffValue(gamer, TechnologyBuffType.ArenaChallengeTimes);
    }

    /// <summary>
    /// 1 for an attack buff of the gamer's group theme, 0 for a defence one.
    /// </summary>
    public static int CheckArenaBuffType(int abilityID)
    {
        return LocalCache.Gamer.ExtraData.ArenaGroupTheme.AttackAbilityList.Exists(a => a.AbilityID == abilityID) ? 1 : 0;
    }

    public static void ResetRankStatus(int status)
    {
        rankStatus = status;
    }

    /// <summary>
    /// Ladder positions of the opponents (sorted by rank) with the gamer's rank among them.
    /// </summary>
    public static List<Vector2> GetOpponentPosition(List<ArenaGamerDisplay> targetList, int myRank)
    {
        List<Vector2> positionList = new List<Vector2>();
        for (int i = 0; i < targetList.Count; i++)
        {
            positionList.Add(GetLadderPosition(GetLadderIndex(targetList, targetList[i].Rank, myRank), targetList.Count + 1));
        }
        return positionList;
    }

    /// <summary>
    /// The gamer's step: the one of the ladder no opponent stands on.
    /// </summary>
    public static Vector2 GetSelfPosition(int myRank, List<Vector2> opponentPositionList)
    {
        int count = opponentPositionList.Count + 1;
        int index = 0;
        while (index < count - 1 && opponentPositionList.Contains(GetLadderPosition(index, count)))
        {
            index++;
        }
        return GetLadderPosition(index, count);
    }

    private static int GetLadderIndex(List<ArenaGamerDisplay> targetList, int rank, int myRank)
    {
        int index = targetList.FindAll(t => t.Rank < rank).Count;
        return myRank < rank ? index + 1 : index;
    }

    private static Vector2 GetLadderPosition(int index, int count)
    {
        float x = index % 2 == 0 ? LadderMiddleX - LadderSideX : LadderMiddleX + LadderSideX;
        return new Vector2(x, LadderHeight * (index + 1) / (count + 1));
    }
}
