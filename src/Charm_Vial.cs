/*
 * Registers an active item that throws a copy of item 205's thrown-goop object, changed so that it
 * leaves charm goop. Init builds the item, clones the object it spawns, swaps that object's goop,
 * and gives its animator two clips from the shared SpriteSet: a looping Toss clip and a one-shot
 * Burst clip. It must run after zaltaVik.Init, because both clips are built from sprite IDs that
 * method fills.
 */
using System;
using UnityEngine;

using Alexandria.ItemAPI;
using Alexandria.Misc;
using System.Collections.Generic;

namespace zaltaVik
{
    public class Charm_Vial : SpawnObjectPlayerItem
    {
        public static void Init()
        {
            string itemName = "Charm Vial";
            string resourceName = "Resources/Actives/Charm_Vial/Icon/charm_vial_idle_001";

            GameObject obj = new GameObject(itemName);
            Charm_Vial item = obj.AddComponent<Charm_Vial>();
            ItemBuilder.AddSpriteToObject(itemName, resourceName, obj);
            
            ItemBuilder.SetupItem(item, "Fairy Fluid", "Creates a pool of charming goop.\n\nThe excreted ooze of a spine fly.\nAfter burrowing into the spinal column of a vertebrate, the spine fly will expel this charming slime when the host rolls through the air.\n", zaltaVik.pre);
            // A Timed cooldown of 22 means the item recharges over time rather than through any
            // other trigger.
            ItemBuilder.SetCooldownType(item, ItemBuilder.CooldownType.Timed, 22);
            // Passive modifiers on an active item apply while it is held, so holding the vial adds
            // 4 Coolness.
            ItemBuilder.AddPassiveStatModifier(item, PlayerStats.StatType.Coolness, 4, StatModifier.ModifyMethod.ADDITIVE);

            item.quality = PickupObject.ItemQuality.A;
            item.tossForce = 9f;

            //so we take a copy of the thrown goop prefab of item 205 and fix the animations here
            item.objectToSpawn = UnityEngine.Object.Instantiate(PickupObjectDatabase.GetById(205).gameObject.GetComponent<SpawnObjectPlayerItem>().objectToSpawn);

            GameObject fairyPuddle = item.objectToSpawn; //dummy variable setting
            // The clone is marked as a fake prefab and deactivated, so it stays a hidden template
            // that is copied on each use. Because it is a copy, the edits below never reach item
            // 205's own prefab.
            FakePrefab.MarkAsFakePrefab(fairyPuddle);
            fairyPuddle.SetActive(false);
            
            ThrownGoopItem fairyFluid = fairyPuddle.GetComponent<ThrownGoopItem>();
            fairyFluid.goop = GoopUtility.CharmGoopDef; //forced to be the charm goop for this
            
            tk2dSpriteAnimator fairyAnim = fairyPuddle.GetComponent<tk2dSpriteAnimator>();            

            // The seven throw frames play in ID order. This needs zaltaVik.Init to have run first.
            tk2dSpriteAnimationClip toss = fairyAnim.AddAnimation(
                zaltaVik.SpriteSet,
                new List<int>{
                    zaltaVik.CharmVial.ThrowID1,
                    zaltaVik.CharmVial.ThrowID2,
                    zaltaVik.CharmVial.ThrowID3,
                    zaltaVik.CharmVial.ThrowID4,
                    zaltaVik.CharmVial.ThrowID5,
                    zaltaVik.CharmVial.ThrowID6,
                    zaltaVik.CharmVial.ThrowID7
                },
                "Toss",
                tk2dSpriteAnimationClip.WrapMode.Loop
            );
            // 9*2f/3 gives 6 frames per second, so the seven Toss frames make one loop in about
            // 1.17 seconds.
            toss.fps = 9*2f/3;
            
            // Setting the default clip to Toss's index in the animator's library makes the thrown
            // object start on the Toss clip.
            fairyAnim.defaultClipId = ETGMod.IndexOf(fairyAnim.Library.clips, toss);

            tk2dSpriteAnimationClip blast = fairyAnim.AddAnimation(
                zaltaVik.SpriteSet,
                new List<int>{
                    zaltaVik.CharmVial.SmashID1,
                    zaltaVik.CharmVial.SmashID2,
                    zaltaVik.CharmVial.SmashID3,
                    zaltaVik.CharmVial.SmashID4,
                    zaltaVik.CharmVial.SmashID5
                },
                "Burst",
                tk2dSpriteAnimationClip.WrapMode.Once
            );
            foreach (tk2dSpriteAnimationFrame animFrame in blast.frames)
            {
                // Re-anchors each smash sprite to its middle so the burst is centered on the
                // landing point. These definitions belong to the shared SpriteSet, so the new
                // anchor applies wherever those sprite IDs are used.
                animFrame.spriteCollection.spriteDefinitions[animFrame.spriteId].ConstructOffsetsFromAnchor(tk2dBaseSprite.Anchor.MiddleCenter);
            }
            // Five frames at 9 fps play once in about 0.56 seconds.
            blast.fps = 9f;

            // This must equal the clip name given to AddAnimation above, because the goop item
            // finds its burst clip by this string.
            fairyFluid.burstAnim = "Burst";
        }
    }
}
