/*
 * Combines a meal definition with the gamer's owned meal and works out eating and buff state
 * against TimeHelper.Now on every read.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class Meal_UI
    {
        public MealSource Data;
        public Meal Meal;
        public MealBuff Buff
        {
            get
            {
                // Only the first configured buff is considered; when there is none, buffID is 0
                // and the search looks for a buff with ID 0.
                var configData = Data.BuffList.Get(0);
                int buffID = configData == null ? 0 : configData.MealBuffID;
			
                return LocalCache.Gamer.CanteenData.BuffList.Find(t => t.MealBuffID == buffID);
            }
        }

        public bool CanEat
        {
            get
            {
                // Eating needs an owned meal with at least one left and no cooldown still running.
                return this.Meal != null && this.Meal.Number > 0 && !this.IsCDing;
            }
        }
        public bool IsCDing
        {
            get
            {
                return this.Meal != null && this.Meal.NextReadyTime > TimeHelper.Now;
            }
        }
        public bool HasBuff
        {
            get
            {
                return Buff != null && Buff.ExpiredTime > TimeHelper.Now ;
            }
        }

    }
}
