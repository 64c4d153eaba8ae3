/*
 * Holds queued show/hide rows for this unit and applies each one once its condition passes. Rows
 * come in through AddShowData. Show walks them, and for each row whose named condition holds, it
 * sets the object's active state, optionally moving the object onto another unit's transform, and
 * then drops the row. Rows whose condition fails wait for a later call. Update calls Show(false)
 * on turns that are a multiple of TurnManager.TurnPerSeconds, so the effect plays there; a caller
 * passing true gets the same state change without the effect.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    public class ShowHideUnitControl : MonoBehaviour
    {
        /// <summary>
        /// Each row is read by position: 1 is the show flag (default true), 2 the condition name, 3
        /// the condition parameter, 5 the master unit ID and 6 the map index.
        /// </summary>
        private List<List<string>> listShow;

        void Awake()
        {
            listShow = new List<List<string>>();
        }

        void Update()
        {
            if (GameControl.Instance.CoreExecutor.GetTurn(true) % TurnManager.TurnPerSeconds == 0)
            {
                Show(false);
            }
        }

        public void AddShowData(List<string> data)
        {
            listShow.Add(data);
        }

        public void Show(bool fromPreCall)
        {
            List<int> del = new List<int>();
            List<string> data;
            int count = listShow.Count;
            for (int index = 0; index < count; index++)
            {
                data = listShow[index];
                bool canShow = data.GetBool(1, true);
                string conditionName = data.GetString(2, string.Empty);
                string conditionParam = data.GetString(3, string.Empty);
                if (ConditionManager.CheckCondition(conditionName, conditionParam))
                {
                    if (canShow)
                    {
                        int mapIndex = data.GetInt(6, 0);
                        // A row shows the unit only on its own map; while any other map is
                        // current, the same row hides it instead.
                        if (mapIndex == BattleCache.GetInstance().curMapIndex)
                        {
                            string masterID = data.GetString(5, string.Empty);
                            if (!string.IsNullOrEmpty(masterID))
                            {
                                TransformData td = UnitContainer.Instance.GetPosition(masterID);
                                base.transform.position = td.Position;
                                base.transform.localScale = td.Scale;
                                base.transform.localEulerAngles = td.EulerAngles;
                            }
                            // The effect spawns only when the active state actually changes, so a
                            // repeated show or hide is silent.
                            if (!base.gameObject.activeSelf)
                            {
                                base.gameObject.SetActive(true);
                                if (!fromPreCall)
                                {
                                    EffectFactory.CreateEffect(BattleEffectShowType.Effect, base.transform.position, "Region1/Battle/Effect/new/C_M_61_1");
                                }
                            }
                        }
                        else if (base.gameObject.activeSelf)
                        {
                            base.gameObject.SetActive(false);
                            if (!fromPreCall)
                            {
                                EffectFactory.CreateEffect(BattleEffectShowType.Effect, base.transform.position, "Region1/Battle/Effect/new/C_M_61_1");
                            }
                        }
                    }
                    else if (base.gameObject.activeSelf)
                    {
                        base.gameObject.SetActive(false);
                        if (!fromPreCall)
                        {
                            EffectFactory.CreateEffect(BattleEffectShowType.Effect, base.transform.position, "Region1/Battle/Effect/new/C_M_61_1");
                        }
                    }
                    del.Add(index);
                }
            }
            count = del.Count;
            // Indices are removed from highest to lowest so that earlier removals don't shift
            // later ones: with del = [1, 3], removing 3 and then 1 hits the right rows.
            for (int i = count - 1; i >= 0; i--)
            {
                listShow.RemoveAt(del[i]);
            }
        }
    }
}
