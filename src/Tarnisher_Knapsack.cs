/*
 * Registers a passive item that is drawn on the player through its BannerPassive base and trades
 * fire rate and reload speed for six extra active-item slots. Init sets the stat modifiers, names
 * the eight equip sprites and their image paths, and tunes the draw offset for each facing
 * direction. It then adds two synergies: one with the travel chest that cancels the fire and
 * reload penalties, and one with bag-type items that adds six more slots.
 */
using System.Linq;
using UnityEngine;

using Alexandria.ItemAPI;

using System.Collections.Generic;
using Qaday;

namespace zaltaVik
{
	public class Tarnisher_Knapsack : BannerPassive
	{
		public static void Init()
		{
            string itemName = "Tarnisher Knapsack";
            string resourceName = "Resources/Passives/Tarnisher_Knapsack/Icon/tarnisherbag-by-fenritro_item_001";

            GameObject obj = new GameObject(itemName);
            Tarnisher_Knapsack item = obj.AddComponent<Tarnisher_Knapsack>();
            ItemBuilder.AddSpriteToObject(itemName, resourceName, obj);
            
			// SetupItem registers the item under an ID built from zaltaVik.pre, and the synergy
			// lists below refer to that ID.
			ItemBuilder.SetupItem(item, "NSFG", "Massively increases active item capacity, but reduces firing and reload speed.\n\nThis knapsack is made from the remains of a tarnisher by a Gungeoneer that likes to stockpile goods.\nFashion is another passion of said Gungeoneer, and made this knapsack a stylish accessory she showed off while traversing the depths of the gungeon.\n\nUnfortunatly, while fashionable, light, and sturdy, it is still made from the remains of a tarnisher, and thus the wearer's weapons become a little rusty as a result...\n", zaltaVik.pre);
			
            ItemBuilder.AddPassiveStatModifier(item, PlayerStats.StatType.Coolness, 2, StatModifier.ModifyMethod.ADDITIVE);
			// Adds six active item slots.
			ItemBuilder.AddPassiveStatModifier(item, PlayerStats.StatType.AdditionalItemCapacity, 6, StatModifier.ModifyMethod.ADDITIVE);
			// Fire rate is multiplied by 0.6, a 40 percent drop.
			ItemBuilder.AddPassiveStatModifier(item, PlayerStats.StatType.RateOfFire, 0.6f, StatModifier.ModifyMethod.MULTIPLICATIVE);
			// Reload speed is multiplied by 1.4; the Tarnished Traveler synergy below multiplies
			// it back.
			ItemBuilder.AddPassiveStatModifier(item, PlayerStats.StatType.ReloadSpeed, 1.4f, StatModifier.ModifyMethod.MULTIPLICATIVE);

			item.quality = PickupObject.ItemQuality.S;
			item.IgnoredByRat = true;
			item.ClearIgnoredByRatFlagOnPickup = true;
            item.CanBeDropped = true;
			//basic gear variables set
			item.SetSpriteNames(
				"tarnisher_knapsack_equip_001",
				"tarnisher_knapsack_equip_002",
				"tarnisher_knapsack_equip_003",
				"tarnisher_knapsack_equip_004",
				"tarnisher_knapsack_equip_005",
				"tarnisher_knapsack_equip_006",
				"tarnisher_knapsack_equip_007",
				"tarnisher_knapsack_equip_008"
			);

			// These are the same eight files as zaltaVik.TarnisherKnapsack.EquipPath1 to 8, in the
			// same order as the sprite names above.
			List<string> spritePaths = new List<string>
			{
				"Resources/Passives/Tarnisher_Knapsack/Equip/tarnisherbag-by-fenritro_001",
				"Resources/Passives/Tarnisher_Knapsack/Equip/tarnisherbag-by-fenritro_002",
				"Resources/Passives/Tarnisher_Knapsack/Equip/tarnisherbag-by-fenritro_003",
				"Resources/Passives/Tarnisher_Knapsack/Equip/tarnisherbag-by-fenritro_004",
				"Resources/Passives/Tarnisher_Knapsack/Equip/tarnisherbag-by-fenritro_005",
				"Resources/Passives/Tarnisher_Knapsack/Equip/tarnisherbag-by-fenritro_006",
				"Resources/Passives/Tarnisher_Knapsack/Equip/tarnisherbag-by-fenritro_007",
				"Resources/Passives/Tarnisher_Knapsack/Equip/tarnisherbag-by-fenritro_008"
			};

			//prefab added visuals added
			item.SetupBannerSprites("Tarnisher_Knapsack", spritePaths);
			// Draw offsets for each facing direction. Every value is a multiple of 0.0625, one
			// sixteenth of a unit.
			item.upOffset = new Vector2(0.25f, -0.0625f); //p<-
			item.downOffset = new Vector2(0.375f, 0.1875f); //p->
			item.leftOffset = new Vector2(0.6875f, 0.0625f);
			item.rightOffset = new Vector2(-0.0625f, 0.0625f); //Short!
			item.upLeftOffset = new Vector2(0.5f, 0f); //Perfect
			item.upRightOffset = new Vector2(0f, 0f); //good
			item.downLeftOffset = new Vector2(0.5f, 0.125f); //Nice
			item.downRightOffset = new Vector2(0f, 0.125f); //Niceee
			item.heightOffGround = 0.07f;
			// Hides the bag while the player rolls.
			item.visibleDuringRoll = false;

			// Both IDs are built from zaltaVik.pre and must match the IDs SetupItem registered for
			// the knapsack and the travel chest.
			List<string> traveler = new List<string>()
			{
				$"{zaltaVik.pre}:tarnisher_knapsack",
				$"{zaltaVik.pre}:travel_chest"
			};

			//as a replacement to the sonar power synergy, make the knapsack and travel chest recieve a stat boost when together.
			AdvancedSynergyEntry travelerSyn = CustomSynergies.Add("Tarnished Traveler", traveler);
			// 1.666666666 is about 1/0.6, so 0.6 × 1.666666666 ≈ 1.0 and the fire rate returns to
			// about its base value.
			travelerSyn.statModifiers.Add(new StatModifier
			{
				statToBoost = PlayerStats.StatType.RateOfFire,
				amount = 1.666666666f,
				modifyType = StatModifier.ModifyMethod.MULTIPLICATIVE
			});
			// 0.714285714 is about 1/1.4, so 1.4 × 0.714285714 ≈ 1.0, which cancels the reload
			// penalty.
			travelerSyn.statModifiers.Add(new StatModifier
			{
				statToBoost = PlayerStats.StatType.ReloadSpeed,
				amount = 0.714285714f,
				modifyType = StatModifier.ModifyMethod.MULTIPLICATIVE
			});
			// Added on top of the knapsack's own +2 Coolness, for +5 in total.
			travelerSyn.statModifiers.Add(new StatModifier
			{
				statToBoost = PlayerStats.StatType.Coolness,
				amount = 3,
				modifyType = StatModifier.ModifyMethod.ADDITIVE
			});

			List<string> bagHolder = new List<string>()
			{
				$"{zaltaVik.pre}:tarnisher_knapsack",
            };

			// These IDs carry no prefix, so they name items from outside this mod.
			List<string> otherIsAll = new List<string>()
			{
				"backpack",
				"hidden_compartment",
				"utility_belt",
            };

			//another synergy fromt the past ported to work here
			AdvancedSynergyEntry baggingSyn = CustomSynergies.Add("Bag of Holding", bagHolder, otherIsAll);
			// The knapsack goes in the first list and the three items above in the second. This
			// synergy adds six more slots, giving twelve over base when combined with the
			// knapsack's own six.
			baggingSyn.statModifiers.Add(new StatModifier
			{
				statToBoost = PlayerStats.StatType.AdditionalItemCapacity,
				amount = 6,
				modifyType = StatModifier.ModifyMethod.ADDITIVE
			});
        }
    }
}
