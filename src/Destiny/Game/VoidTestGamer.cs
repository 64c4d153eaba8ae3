/*
 * Holds a gamer ID together with battle data, an arena gamer type and an NPC tag.
 */
using ProtoBuf;
using System;
using Destiny.Game;

namespace Destiny.Game
{
    public class VoidTestGamer
    {
        public Guid GamerID;
        
        public BattleGamer BattleGamer;

        public ArenaGamerType Type;

        public int NPCTag;
    }
}
