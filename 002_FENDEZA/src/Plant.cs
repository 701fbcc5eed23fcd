/*
 * Runs crops on numbered plots kept in the saved profile's crop dictionary, keyed by the plot
 * number as a string. PlantCrop records a new crop stamped with the current time, saves, then
 * refreshes the crop and courtyard views. HarvestCrop checks ripeness and the harvests left,
 * decrements them, and on the last one pays the seed's output in coins and empties the plot.
 */
using System;
using UnityEngine;

namespace FENDEZA
{
    public class Plant
    {
        public Plant()
        { }

        public static void PlantCrop(int seedID, int landIndex)
        {
            // An occupied plot is left as it is, so planting never replaces a crop.
            if (GameProfile.Profile.crop.ContainsKey(landIndex.ToString()))
            {
                Debug.Log("已有作物");
                return;
            }

            Crop crop = new Crop(seedID, DateTime.Now);

            GameProfile.Profile.crop.Add(landIndex.ToString(), crop);
            GameProfile.SaveProfile();

            // This calls the view-refresh overload, which takes only the plot number, after the
            // new crop has been saved.
            PlantCrop(landIndex);
        }

        public static void HarvestCrop(int landIndex)
        {
            if (!GameProfile.Profile.crop.ContainsKey(landIndex.ToString()))
            {
                Debug.Log("没有作物");
                return;
            }

            Crop crop = GameProfile.Profile.crop[landIndex.ToString()];
            if (!isMature(crop))
                return;

            // A crop with no harvests left gives nothing, and its entry is not removed here.
            if (crop.times <= 0)
                return;

            Presenter<wCourtyardView>._view.HarvestCrop(landIndex);

            crop.times--;

            if (crop.times <= 0)
            {
                int ID = GameProfile.Profile.crop[landIndex.ToString()].seedID;
                XSeed xSeed = GameData.Data.Seed[ID];

                Currency.Add(xSeed.OutPut);
                Presenter<wMenuView>._view.SetCurrency();
                GameProfile.Profile.crop.Remove(landIndex.ToString());
                GameProfile.SaveProfile();
            }
            else
                GameProfile.SaveProfile();
        }

        public static void SetCrop(int landIndex)
        {
            Presenter<wCropView>._view.SetCropNotice(landIndex);
            Presenter<wCourtyardView>._view.SetCrop(landIndex);
        }

        public static void PlantCrop(int landIndex)
        {
            Presenter<wCropView>._view.SetCropNotice(landIndex);
            Presenter<wCourtyardView>._view.PlantCrop(landIndex);
        }

        public static bool isMature(Crop crop)
        {
            int cropState = GetCropState(crop);
            if ( cropState == 3 )
                return true;
            return false;
        }

        /// <summary>
        /// Gives whole minutes since planting, capped at 3. For example, 2m40s gives (int)2.67 = 2,
        /// and 5 minutes gives 3, which isMature treats as ripe.
        /// </summary>
        public static int GetCropState(Crop crop)
        {
            TimeSpan span = DateTime.Now - crop.plantTime;
            return span.TotalMinutes < 3 ? (int)span.TotalMinutes : 3;
        }
    }
}
