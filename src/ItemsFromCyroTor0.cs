/*
 * This is the plugin entry point and the shared sprite registry for the mod's four items. The
 * plugin waits for the game manager to start; GMStart then builds the shared sprite collection and
 * calls each item's Init in a fixed order inside one try block. zaltaVik holds the ID prefix and
 * the SpriteSet collection. Its nested classes each add their sprites to that collection by path
 * and name, then cache the resulting sprite IDs in static fields that item code reads later. Any
 * exception stops the rest of the setup and is written to the console.
 */
using BepInEx;
using System;
using System.Reflection;
using UnityEngine;

using Alexandria.ItemAPI;
using Alexandria.Misc;

namespace zaltaVik
{
    /// <summary>
    /// BepInEx loads this plugin only when both listed plugins are present at these versions or
    /// newer; if either is missing, this plugin is not loaded.
    /// </summary>
    [BepInDependency("etgmodding.etg.mtgapi", "1.9.2")]
    [BepInDependency("alexandria.etgmod.alexandria", "0.5.10")]
    [BepInPlugin(GUID, MOD_NAME, VERSION)]

    public class Module : BaseUnityPlugin
    {
        /// <summary>
        /// BepInEx identifies this plugin by this ID, so changing it makes the mod a different
        /// plugin to anything that refers to it.
        /// </summary>
        public const string GUID = "cyrotor.evrolio.etg.zaltaVik";
        public const string MOD_NAME = "Items from CyroTor 0";
        public const string VERSION = "0.5.0";
        /// <summary>
        /// Hex color passed to Log for the startup message.
        /// </summary>
        public const string TEXT_COLOR = "#AA0000";
        /// <summary>
        /// Unity calls Start once. Registration is handed to WaitForGameManagerStart so that it
        /// runs only after the game manager has started, which is when lookups such as
        /// PickupObjectDatabase.GetById in Charm_Vial can find their data.
        /// </summary>
        public void Start()
        {
            ETGModMainBehaviour.WaitForGameManagerStart(GMStart);
        }
        /// <summary>
        /// All setup runs in one try block, so an exception in any Init skips every later Init and
        /// the success message. Only the exception's message and stack trace are logged, and the
        /// catch lets the game keep going.
        /// </summary>
        public void GMStart(GameManager manager)
        {
            try
            {
                // Order matters. zaltaVik.Init has to run first because it builds SpriteSet and
                // fills the sprite IDs and names that Charm_Vial and Tarnisher_Knapsack use.
                // Travel_Chest and Heart_Chest only load their own icons.
                zaltaVik.Init();
                Charm_Vial.Init();
                Heart_Chest.Init();
                // Travel_Chest.Init also registers the Traveler's Heart synergy, whose ID list
                // names the heart chest set up on the line above.
                Travel_Chest.Init();

                // The knapsack's synergy lists name the travel chest by its ID.
                Tarnisher_Knapsack.Init();

                // Reached only when every Init above returned without throwing.
                Log($"{MOD_NAME} v{VERSION} started successfully.", TEXT_COLOR);
            }
            catch (Exception ex)
            {
                // Written without the color tag that Log adds.
                ETGModConsole.Log(ex.Message);
                ETGModConsole.Log(ex.StackTrace);
            }
        }
        /// <summary>
        /// Wraps the text in a Unity rich-text color tag; when no color is passed it prints in
        /// white.
        /// </summary>
        public static void Log(string text, string color="#FFFFFF")
        {
            ETGModConsole.Log($"<color={color}>{text}</color>");
        }
    }
    /// <summary>
    /// Static holder for the state the items share: the ID prefix and the single sprite collection.
    /// Its Init must run before any item Init that reads the ID fields of the nested classes.
    /// </summary>
    public class zaltaVik
    {
        /// <summary>
        /// Every SetupItem call takes this prefix, and the synergy ID strings are built from it,
        /// for example torlavik:travel_chest. Changing it changes all of those IDs.
        /// </summary>
        public static string pre = "torlavik";

        /// <summary>
        /// Null until Init runs. Every nested Init adds to and looks up in this one collection, so
        /// sprite names must be unique across all four items.
        /// </summary>
        public static tk2dSpriteCollectionData SpriteSet;
        internal static void Init()
        {
            //Creates the Dummy Object
            GameObject sets = new GameObject();
            // The host object is marked as a fake prefab and deactivated, so the collection sits
            // on a hidden template object rather than a live scene object.
            FakePrefab.MarkAsFakePrefab(sets);
            sets.SetActive(false);

            // Builds an empty collection on that object; the nested Init calls below fill it.
            SpriteSet = SpriteBuilder.ConstructCollection(sets, "zaltaVikSpritesSet");

            // Each nested Init adds sprites and then reads back their IDs, so all of them must run
            // after SpriteSet is assigned.
            zaltaVik.TravelChest.Init();
            zaltaVik.HeartChest.Init();
            zaltaVik.CharmVial.Init();

            zaltaVik.TarnisherKnapsack.Init();
        }
        /// <summary>
        /// Adds the travel chest's icon sprite to SpriteSet and caches its ID.
        /// </summary>
        public class TravelChest //Sprite Registering
        {
            //1 Top Sprite
            public const string IdlePath1 = "Resources/Actives/Travel_Chest/Icon/tall_chest-by-telvivex";
            /// <summary>
            /// Holds the sprite ID once Init has run. Like every ID field here, it is the int
            /// default 0 until then.
            /// </summary>
            public static int IdleID1;

            internal static void Init() // Adding Sprite to the sprite collection
            {
                SpriteBuilder.AddSpriteToCollection(IdlePath1, zaltaVik.SpriteSet, "travel_chest_idle_001");
                // The ID is looked up by the name just passed to AddSpriteToCollection, so the two
                // strings must match exactly.
                IdleID1 = zaltaVik.SpriteSet.GetSpriteIdByName("travel_chest_idle_001");
            }
        }
        /// <summary>
        /// Follows the same pattern as TravelChest, for the heart chest's icon.
        /// </summary>
        public class HeartChest //Sprite Registering
        {
            //1 Top Sprite
            public const string IdlePath1 = "Resources/Passives/Heart_Chest/Icon/heart_chest-by-CyviVo";
            public static int IdleID1;

            internal static void Init() // Adding Sprite to the sprite collection
            {
                SpriteBuilder.AddSpriteToCollection(IdlePath1, zaltaVik.SpriteSet, "heart_chest_idle_001");
                 IdleID1 = zaltaVik.SpriteSet.GetSpriteIdByName("heart_chest_idle_001");
            }
        }
        /// <summary>
        /// Adds the charm vial's icon, seven throw frames and five smash frames, and caches their
        /// sprite IDs. Charm_Vial.Init uses these IDs to build its Toss and Burst clips.
        /// </summary>
        public class CharmVial //Sprite Registering
        {
            //1 Top Sprite
            public const string IdlePath1 = "Resources/Actives/Charm_Vial/Icon/charm_vial_idle_001";
            // Thrown Goop has 7 animation windows
            public const string ThrowPath1 = "Resources/Actives/Charm_Vial/Anim/Throw/charm_vial_throw_001";
            public const string ThrowPath2 = "Resources/Actives/Charm_Vial/Anim/Throw/charm_vial_throw_002";
            public const string ThrowPath3 = "Resources/Actives/Charm_Vial/Anim/Throw/charm_vial_throw_003";
            public const string ThrowPath4 = "Resources/Actives/Charm_Vial/Anim/Throw/charm_vial_throw_004";
            public const string ThrowPath5 = "Resources/Actives/Charm_Vial/Anim/Throw/charm_vial_throw_005";
            public const string ThrowPath6 = "Resources/Actives/Charm_Vial/Anim/Throw/charm_vial_throw_006";
            public const string ThrowPath7 = "Resources/Actives/Charm_Vial/Anim/Throw/charm_vial_throw_007";
            // Thrown Goop has 5 collision 'smash' windows
            public const string SmashPath1 = "Resources/Actives/Charm_Vial/Anim/Land/charm_vial_smash_001";
            public const string SmashPath2 = "Resources/Actives/Charm_Vial/Anim/Land/charm_vial_smash_002";
            public const string SmashPath3 = "Resources/Actives/Charm_Vial/Anim/Land/charm_vial_smash_003";
            public const string SmashPath4 = "Resources/Actives/Charm_Vial/Anim/Land/charm_vial_smash_004";
            public const string SmashPath5 = "Resources/Actives/Charm_Vial/Anim/Land/charm_vial_smash_005";
            // Naming
            public const string IdleName1   = "charm_vial_idle_001";

            /// <summary>
            /// These names are the keys for the ID lookups below and must not collide with any
            /// other name in SpriteSet.
            /// </summary>
            public const string ThrowName1  = "charm_vial_throw_001";
            public const string ThrowName2  = "charm_vial_throw_002";
            public const string ThrowName3  = "charm_vial_throw_003";
            public const string ThrowName4  = "charm_vial_throw_004";
            public const string ThrowName5  = "charm_vial_throw_005";
            public const string ThrowName6  = "charm_vial_throw_006";
            public const string ThrowName7  = "charm_vial_throw_007";

            public const string SmashName1  = "charm_vial_smash_001";
            public const string SmashName2  = "charm_vial_smash_002";
            public const string SmashName3  = "charm_vial_smash_003";
            public const string SmashName4  = "charm_vial_smash_004";
            public const string SmashName5  = "charm_vial_smash_005";
            // Sprite locations for usage elsewhere
            public static int IdleID1;

            /// <summary>
            /// Charm_Vial.Init lists these from 1 to 7 in order, so swapping their values reorders
            /// the Toss animation.
            /// </summary>
            public static int ThrowID1;
            public static int ThrowID2;
            public static int ThrowID3;
            public static int ThrowID4;
            public static int ThrowID5;
            public static int ThrowID6;
            public static int ThrowID7;

            /// <summary>
            /// Used in order 1 to 5 for the Burst clip, whose frames Charm_Vial re-anchors to their
            /// centers.
            /// </summary>
            public static int SmashID1;
            public static int SmashID2;
            public static int SmashID3;
            public static int SmashID4;
            public static int SmashID5;
            /// <summary>
            /// All sprites are added first and looked up afterwards; a name looked up before its
            /// add would not yet be in the collection.
            /// </summary>
            internal static void Init() // Adding Sprites to the sprite collection
            {
                // Adding Sprites to sets
                SpriteBuilder.AddSpriteToCollection(IdlePath1, zaltaVik.SpriteSet,   IdleName1);

                SpriteBuilder.AddSpriteToCollection(ThrowPath1, zaltaVik.SpriteSet,  ThrowName1);
                SpriteBuilder.AddSpriteToCollection(ThrowPath2, zaltaVik.SpriteSet,  ThrowName2);
                SpriteBuilder.AddSpriteToCollection(ThrowPath3, zaltaVik.SpriteSet,  ThrowName3);
                SpriteBuilder.AddSpriteToCollection(ThrowPath4, zaltaVik.SpriteSet,  ThrowName4);
                SpriteBuilder.AddSpriteToCollection(ThrowPath5, zaltaVik.SpriteSet,  ThrowName5);
                SpriteBuilder.AddSpriteToCollection(ThrowPath6, zaltaVik.SpriteSet,  ThrowName6);
                SpriteBuilder.AddSpriteToCollection(ThrowPath7, zaltaVik.SpriteSet,  ThrowName7);

                SpriteBuilder.AddSpriteToCollection(SmashPath1, zaltaVik.SpriteSet, SmashName1);
                SpriteBuilder.AddSpriteToCollection(SmashPath2, zaltaVik.SpriteSet, SmashName2);
                SpriteBuilder.AddSpriteToCollection(SmashPath3, zaltaVik.SpriteSet, SmashName3);
                SpriteBuilder.AddSpriteToCollection(SmashPath4, zaltaVik.SpriteSet, SmashName4);
                SpriteBuilder.AddSpriteToCollection(SmashPath5, zaltaVik.SpriteSet, SmashName5);
                // Gathering the Sprite IDs of each sprite
                IdleID1   = zaltaVik.SpriteSet.GetSpriteIdByName(IdleName1);

                ThrowID1  = zaltaVik.SpriteSet.GetSpriteIdByName(ThrowName1);
                ThrowID2  = zaltaVik.SpriteSet.GetSpriteIdByName(ThrowName2);
                ThrowID3  = zaltaVik.SpriteSet.GetSpriteIdByName(ThrowName3);
                ThrowID4  = zaltaVik.SpriteSet.GetSpriteIdByName(ThrowName4);
                ThrowID5  = zaltaVik.SpriteSet.GetSpriteIdByName(ThrowName5);
                ThrowID6  = zaltaVik.SpriteSet.GetSpriteIdByName(ThrowName6);
                ThrowID7  = zaltaVik.SpriteSet.GetSpriteIdByName(ThrowName7);

                SmashID1  = zaltaVik.SpriteSet.GetSpriteIdByName(SmashName1);
                SmashID2  = zaltaVik.SpriteSet.GetSpriteIdByName(SmashName2);
                SmashID3  = zaltaVik.SpriteSet.GetSpriteIdByName(SmashName3);
                SmashID4  = zaltaVik.SpriteSet.GetSpriteIdByName(SmashName4);
                SmashID5  = zaltaVik.SpriteSet.GetSpriteIdByName(SmashName5);
            }
        }
        /// <summary>
        /// Adds the knapsack's icon and eight equip frames to SpriteSet and caches their IDs.
        /// </summary>
        public class TarnisherKnapsack //Sprite Registering
        {
            //1 Icon Sprite, seems banner passive works differently between folder vs pickup object
            public const string IdlePath1 = "Resources/Passives/Tarnisher_Knapsack/Icon/tarnisherbag-by-fenritro_item_001";
            // 8 Player-Top animation windows
            public const string EquipPath1 = "Resources/Passives/Tarnisher_Knapsack/Equip/tarnisherbag-by-fenritro_001";
            /// <summary>
            /// These paths are, in order, the same strings that Tarnisher_Knapsack passes to
            /// SetupBannerSprites, so the same image files are loaded both here and there.
            /// </summary>
            public const string EquipPath2 = "Resources/Passives/Tarnisher_Knapsack/Equip/tarnisherbag-by-fenritro_002";
            public const string EquipPath3 = "Resources/Passives/Tarnisher_Knapsack/Equip/tarnisherbag-by-fenritro_003";
            public const string EquipPath4 = "Resources/Passives/Tarnisher_Knapsack/Equip/tarnisherbag-by-fenritro_004";
            public const string EquipPath5 = "Resources/Passives/Tarnisher_Knapsack/Equip/tarnisherbag-by-fenritro_005";
            public const string EquipPath6 = "Resources/Passives/Tarnisher_Knapsack/Equip/tarnisherbag-by-fenritro_006";
            public const string EquipPath7 = "Resources/Passives/Tarnisher_Knapsack/Equip/tarnisherbag-by-fenritro_007";
            public const string EquipPath8 = "Resources/Passives/Tarnisher_Knapsack/Equip/tarnisherbag-by-fenritro_008";
            // Naming
            public const string IdleName1   = "tarnisher_knapsack_idle_001";

            /// <summary>
            /// These equip names are repeated as literals in Tarnisher_Knapsack's SetSpriteNames
            /// call, so renaming one means changing both places.
            /// </summary>
            public const string EquipName1  = "tarnisher_knapsack_equip_001";
            public const string EquipName2  = "tarnisher_knapsack_equip_002";
            public const string EquipName3  = "tarnisher_knapsack_equip_003";
            public const string EquipName4  = "tarnisher_knapsack_equip_004";
            public const string EquipName5  = "tarnisher_knapsack_equip_005";
            public const string EquipName6  = "tarnisher_knapsack_equip_006";
            public const string EquipName7  = "tarnisher_knapsack_equip_007";
            public const string EquipName8  = "tarnisher_knapsack_equip_008";
            // Sprite locations for usage elsewhere
            public static int IdleID1;

            public static int EquipID1;
            public static int EquipID2;
            public static int EquipID3;
            public static int EquipID4;
            public static int EquipID5;
            public static int EquipID6;
            public static int EquipID7;
            public static int EquipID8;
            /// <summary>
            /// Uses the same add-then-look-up order as CharmVial.Init, for one icon and eight equip
            /// frames.
            /// </summary>
            internal static void Init() // Adding Sprites to the sprite collection
            {
                // Adding Sprites to sets
                SpriteBuilder.AddSpriteToCollection(IdlePath1, zaltaVik.SpriteSet,  IdleName1);

                SpriteBuilder.AddSpriteToCollection(EquipPath1, zaltaVik.SpriteSet, EquipName1);
                SpriteBuilder.AddSpriteToCollection(EquipPath2, zaltaVik.SpriteSet, EquipName2);
                SpriteBuilder.AddSpriteToCollection(EquipPath3, zaltaVik.SpriteSet, EquipName3);
                SpriteBuilder.AddSpriteToCollection(EquipPath4, zaltaVik.SpriteSet, EquipName4);
                SpriteBuilder.AddSpriteToCollection(EquipPath5, zaltaVik.SpriteSet, EquipName5);
                SpriteBuilder.AddSpriteToCollection(EquipPath6, zaltaVik.SpriteSet, EquipName6);
                SpriteBuilder.AddSpriteToCollection(EquipPath7, zaltaVik.SpriteSet, EquipName7);
                SpriteBuilder.AddSpriteToCollection(EquipPath8, zaltaVik.SpriteSet, EquipName8);
                // Gathering the Sprite IDs of each sprite
                IdleID1   = zaltaVik.SpriteSet.GetSpriteIdByName(IdleName1);

                EquipID1  = zaltaVik.SpriteSet.GetSpriteIdByName(EquipName1);
                EquipID2  = zaltaVik.SpriteSet.GetSpriteIdByName(EquipName2);
                EquipID3  = zaltaVik.SpriteSet.GetSpriteIdByName(EquipName3);
                EquipID4  = zaltaVik.SpriteSet.GetSpriteIdByName(EquipName4);
                EquipID5  = zaltaVik.SpriteSet.GetSpriteIdByName(EquipName5);
                EquipID6  = zaltaVik.SpriteSet.GetSpriteIdByName(EquipName6);
                EquipID7  = zaltaVik.SpriteSet.GetSpriteIdByName(EquipName7);
                EquipID8  = zaltaVik.SpriteSet.GetSpriteIdByName(EquipName8);
            }
        }
    }
}
