/*
 * Plants and harvests crops on land slots, stored in the profile's crop map under the slot index
 * as a string. It saves after each change and refreshes the crop and courtyard views. A crop is
 * mature three minutes after planting and allows a limited number of harvests. The last harvest
 * adds the seed's OutPut to the coins and frees the slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace FENDEZA
{
    public class Plant
    {
        public static void PlantCrop(int seedID, int landIndex)
        {
            if (GameProfile.Profile.crop.ContainsKey(landIndex.ToString()))
            {
                Debug.Log("已有作物");
                return;
            }

            Crop crop = new Crop(seedID, DateTime.Now);
            GameProfile.Profile.crop.Add(landIndex.ToString(), crop);
            GameProfile.SaveProfile();

            PlantCrop(landIndex);
        }
        public static void HarvestCrop(int landIndex)
        {
            if (!GameProfile.Profile.crop.ContainsKey(landIndex.ToString()))
            {
                Debug.Log("没有作物");
                return;
            }

            var crop = GameProfile.Profile.crop[landIndex.ToString()];
            if (!isMature(crop)) return;
            if (crop.times <= 0) return;

            Presenter<wCourtyardView>._view.HarvestCrop(landIndex);

            // Example: with times at 2, the first harvest leaves 1 and keeps the crop. The second
            // harvest reaches 0, pays out and removes the crop. Currency.Add saves once, and the
            // later save records the removal.
            crop.times--;
            if (crop.times <= 0)
            {
                int seedID = GameProfile.Profile.crop[landIndex.ToString()].seedID;
                XSeed seedData = GameData.Data.Seed[seedID];
                Currency.Add(seedData.OutPut);
                Presenter<wMenuView>._view.SetCurrency();
                GameProfile.Profile.crop.Remove(landIndex.ToString());
                GameProfile.SaveProfile();
            }
            else
            {
                GameProfile.SaveProfile();
            }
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
            int state = GetCropState(crop);
            if (state == 3) return true;
            else return false;
        }


        public static int GetCropState(Crop crop)
        {
            var span = DateTime.Now - crop.plantTime;
            int minutes = (int)span.TotalMinutes;
            // Counts whole minutes since planting, truncated and capped at 3. A crop planted 2.5
            // minutes ago gives 2, and one planted 10 minutes ago gives 3.
            return minutes >= 3?3: minutes;
        }
    }
}
