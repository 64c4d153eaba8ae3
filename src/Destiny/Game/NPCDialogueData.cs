/*
 * Holds an NPC's dialogue as an ordered list of Step entries.
 */
using System.Collections.Generic;

namespace Destiny.Game {
public class NPCDialogueData
{
    public List<Step> ListDialogue;

}
}
