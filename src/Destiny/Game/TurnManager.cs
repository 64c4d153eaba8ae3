/*
 * Counts fixed turns at 30 per second and converts the count to elapsed seconds. For example, turn
 * 90 gives 90 × 0.03333 = 2.9997 seconds.
 */
using UnityEngine;
namespace Destiny.Game
{
    public class TurnManager
    {
        public const float TIME_PERTURN = 0.03333f;

        public static int TurnPerSeconds
        {
            get { return 30; }
        }

        private int m_turn;
        public int getTurn()
        {
            return m_turn;
        }

        public void setTurn(int turn)
        {
            m_turn = turn;
        }

        public void addTurn()
        {
            ++m_turn;
        }

        public float GetTimePassed()
        {
            return m_turn * TIME_PERTURN;
        }
    }
}
