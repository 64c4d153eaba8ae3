/*
 * Progress callback taking a text plus finished and total counts, e.g. 3 of 10.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public delegate void UpdatePrograss(string currentText, int currentFinished, int totalToFinish);
}
