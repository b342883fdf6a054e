/*
 * Registers a common passive item whose only stat effect is one extra heart container, and sets
 * its flags for dropping, rat behavior and quality-tier handling.
 */
using UnityEngine;

using Alexandria.ItemAPI;


namespace zaltaVik
{
    public class Heart_Chest : BasicStatPickup
    {
        public static void Init()
        {
            string itemName = "Heart Chest";
            // This is the same path as zaltaVik.HeartChest.IdlePath1, but the icon is loaded here
            // straight from the path, not through the cached sprite ID.
            string resourceName = "Resources/Passives/Heart_Chest/Icon/heart_chest-by-CyviVo";

            GameObject obj = new GameObject(itemName);
            Heart_Chest item = obj.AddComponent<Heart_Chest>();
            ItemBuilder.AddSpriteToObject(itemName, resourceName, obj);
            
            ItemBuilder.SetupItem(item, "Where the Heart Is", "Adds one heart container.\n\nYou can usually find a heart inside a person's chest, but this likely isn't what they meant.\n", zaltaVik.pre);

            ItemBuilder.AddPassiveStatModifier(item, PlayerStats.StatType.Health, 1, StatModifier.ModifyMethod.ADDITIVE);

            item.quality = PickupObject.ItemQuality.COMMON;
            item.IsMasteryToken = true;
            item.IgnoredByRat = true;
            item.ClearIgnoredByRatFlagOnPickup = true;
            item.CanBeDropped = true;

            item.ItemSpansBaseQualityTiers = true;
            item.ItemRespectsHeartMagnificence = true;
        }
    }
}
