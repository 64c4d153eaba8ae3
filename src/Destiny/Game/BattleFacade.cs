/*
 * Lazily created singleton that keeps a list of observers for each faction category. It delivers a
 * battle event to the observers of every category named in a dispatch. Observers are added or
 * removed one category at a time. Clear drops every registration at once by replacing the
 * dictionary.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
    public class BattleFacade : Observable<BattleEvent>
    {
        private static BattleFacade _instance;
        /// <summary>
        /// Maps each category to its observers in registration order. An observer registered under
        /// several categories is called once for each matching category in a dispatch.
        /// </summary>
        private Dictionary<FacadeCategoryEnum, List<IObserver<BattleEvent>>> _DicObservers = new Dictionary<FacadeCategoryEnum, List<IObserver<BattleEvent>>>();

        private BattleFacade() { }

        public static BattleFacade GetInstance()
        {
            if (_instance == null)
            {
                _instance = new BattleFacade();
            }
            return _instance;
        }

        /// <summary>
        /// Creates the category's list on first use. Adding the same observer twice means it is
        /// called twice.
        /// </summary>
        public void AddObserverToCategory(IObserver<BattleEvent> observer, FacadeCategoryEnum category)
        {
            if (!_DicObservers.ContainsKey(category))
            {
                _DicObservers[category] = new List<IObserver<BattleEvent>>();
            }
            _DicObservers[category].Add(observer);
        }

        public void RemoveObserverFromCategory(IObserver<BattleEvent> observer, FacadeCategoryEnum category)
        {
            if (_DicObservers.ContainsKey(category))
            {
                _DicObservers[category].Remove(observer);
            }
        }

        public void Clear()
        {
            _DicObservers = new Dictionary<FacadeCategoryEnum, List<IObserver<BattleEvent>>>();
        }

        /// <summary>
        /// Categories are visited in the order given. With no categories, nothing happens.
        /// </summary>
        public void DispatchEvent(BattleEvent evt, params FacadeCategoryEnum[] categorys)
        {
            int length = categorys.Length;
            for (int i = 0; i < length; ++i)
            {
                FacadeCategoryEnum category = categorys[i];
                if (_DicObservers.ContainsKey(category))
                {
                    if (_DicObservers[category] != null)
                    {
                        // Loops over a snapshot, so observers can register or unregister during
                        // their callback without disturbing this loop.
                        IObserver<BattleEvent>[] array = _DicObservers[category].ToArray();
                        for (int j = 0; j < array.Length; j++)
                        {
                            if (array[j] == null) continue;
                            // An observer that returns false stops delivery to the rest of this
                            // category only. Later categories still receive the event.
                            if (!array[j].OnEvent(this, evt))
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
