/*
 * Registers an active item that can never be activated, because CanBeUsed returns false; its
 * effect comes only from stat modifiers that apply while it is held. Init adds three active slots
 * and a movement slow, then sets up a synergy with the heart chest that cancels the slow and adds
 * Coolness.
 */
using UnityEngine;

using Alexandria.ItemAPI;

using System.Collections.Generic;

namespace zaltaVik
{
    public class Travel_Chest : PlayerItem
    {
        public static void Init()
        {
            string itemName = "Travel Chest";
            // Same path as zaltaVik.TravelChest.IdlePath1.
            string resourceName = "Resources/Actives/Travel_Chest/Icon/tall_chest-by-telvivex";

            GameObject obj = new GameObject(itemName);
            Travel_Chest item = obj.AddComponent<Travel_Chest>();
            ItemBuilder.AddSpriteToObject(itemName, resourceName, obj);
            
            ItemBuilder.SetupItem(item, "Upright Storage", "Greatly increases active item capacity, but reduces movement speed.\n\nA small, vertical chest to keep your goods in. It was created as a method to store three additional active items for the gungeoneer that created it.\nShe liked to stockpile goods, and built this as a solution. She was unsuccessful at creating storage with unlimited space, so settled on this.\n\nUnfortunatly, while the stylish luggage was made travel-size, it is still somewhat heavy, which slows down travel speed.\n", zaltaVik.pre);

            ItemBuilder.AddPassiveStatModifier(item, PlayerStats.StatType.Coolness, 2, StatModifier.ModifyMethod.ADDITIVE);
            // Three extra active slots, half of the knapsack's six.
            ItemBuilder.AddPassiveStatModifier(item, PlayerStats.StatType.AdditionalItemCapacity, 3, StatModifier.ModifyMethod.ADDITIVE);
            // Movement speed is multiplied by 0.84, a 16 percent slow.
            ItemBuilder.AddPassiveStatModifier(item, PlayerStats.StatType.MovementSpeed, 0.84f, StatModifier.ModifyMethod.MULTIPLICATIVE);

            item.quality = PickupObject.ItemQuality.B;
            item.IgnoredByRat = true;
            item.ClearIgnoredByRatFlagOnPickup = true;
            item.CanBeDropped = true;

            // These IDs are built from zaltaVik.pre and must match the IDs SetupItem registered
            // for both chests.
            List<string> travelHeart = new List<string>()
            {
                $"{zaltaVik.pre}:travel_chest",
                $"{zaltaVik.pre}:heart_chest"
            };

            AdvancedSynergyEntry travelerHeartSyn = CustomSynergies.Add("Traveler's Heart", travelHeart);
            // 0.84 × 1.19047617 ≈ 1.0, so holding both chests restores roughly base movement
            // speed.
            travelerHeartSyn.statModifiers.Add(new StatModifier
            {
                statToBoost = PlayerStats.StatType.MovementSpeed,
                amount = 1.19047617f, //undoes the 84% movement speed of the travel chest
                modifyType = StatModifier.ModifyMethod.MULTIPLICATIVE
            });
            // Added on top of the chest's own +2 Coolness.
            travelerHeartSyn.statModifiers.Add(new StatModifier
            {
                statToBoost = PlayerStats.StatType.Coolness,
                amount = 3f,
                modifyType = StatModifier.ModifyMethod.ADDITIVE
            });
        }
        /// <summary>
        /// Returns false for every user, so the game never allows this item to be used and only its
        /// held stat effects apply.
        /// </summary>
        public override bool CanBeUsed(PlayerController user)
        {
            return false;
        }
    }
}
