/*
 * Names five modes numbered 0 to 4, with None as the zero default.
 */
using System;

namespace Destiny.Game
{
  public enum MiJingMode
  {
    None,
    Single,
    GuildBoss,
    Multiple,
    SingleActivity
  }
}
