/*
 * Lists the behaviour modes a unit's AI can take, from normal combat through scripted, dialogue,
 * follower and player-controlled units. Each member's integer value is set explicitly, so
 * reordering members keeps their values.
 */
using Destiny.Game;

public enum AIEnum
{
    Normal = 0,
    MoveDownHitBack = 1,
    MoveUpHitBack = 2,
    DoNothing = 3,
    StopRoad = 4,
    Specail = 5,
    StoryNPC = 6,
    DialogueNPC = 7,
    WaitAndAttack = 8,
    Controllable = 9,
    MoveUpAndHit = 10,
    DialogueMoveNPC = 11,
    DestinyUnit = 12,
    DialogueMoveLoopNPC = 13,
    ControllableNoAttack = 14,
    Defend = 15,
    EnemyHero = 16,
    MoveToRandom = 17,
    OnlyMoveDown = 18,
    OnlyMoveUp = 19,
    MoveUpHitStop = 20,
    HitNeutral = 21,
    GodUnit = 22,
    CastAbilityByCD = 23,
    OtherPlayer = 24,
    Follow = 25,
    MoveOneScreen = 26,
    NPCFollower = 27,
}
