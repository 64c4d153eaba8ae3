/*
 * Names three states: Pending is 0 and the default, Release is 1 and Obsolete is 2.
 */
using System;

namespace Destiny.Game
{
  public enum SourceStatus
  {
    Pending,
    Release,
    Obsolete
  }
}
