/*
 * Checks that Module's start-up registers four items and three synergies with their stats, that it
 * logs and stops when an item fails to set up, and that the Charm Vial, Travel Chest and Tarnisher
 * Knapsack behave as expected once registered. Each test resets the shared game state through
 * Start, which runs Module and then GameManager while capturing the console. Registered items are
 * then read back from ItemBuilder.ConsoleIds by their "torlavik:" key. Small helpers turn stat
 * modifiers and item ids into strings, so that whole lists compare in one assertion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alexandria.ItemAPI;
using UnityEngine;
using Xunit;
using zaltaVik;

// The console and the game's data are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ModuleTests
{
	/// <summary>Starts Module as the example does, on a game whose GameManager has not started yet; returns the console's lines.</summary>
	static string Start()
	{
		// Clearing the instance, the synergy list and the id table first keeps one test's
		// registrations from leaking into the next. Module starts before GameManager, so Module
		// runs while the manager has no instance.
		GameManager.Instance = null;
		GameManager.Synergies.Clear();
		ItemBuilder.ConsoleIds.Clear();
		return Console(() =>
		{
			new GameObject("BepInEx_Manager").AddComponent<Module>().Start();
			new GameObject("GameManager").AddComponent<GameManager>().Start();
		});
	}

	static string Console(Action action)
	{
		// The real writer is restored in finally even when the action throws. In that case the
		// exception escapes and the captured log is lost.
		TextWriter console = System.Console.Out;
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		try { action(); }
		finally { System.Console.SetOut(console); }
		return log.ToString();
	}

	/// <summary>
	/// The cast goes through object so any item subclass can be asked for. An unregistered name
	/// throws KeyNotFoundException.
	/// </summary>
	static T Item<T>(string name) => (T)(object)ItemBuilder.ConsoleIds["torlavik:" + name];

	/// <summary>
	/// Invariant formatting keeps decimals such as 0.84 printed with a dot whatever the machine's
	/// culture, giving strings like "MovementSpeed MULTIPLICATIVE 0.84".
	/// </summary>
	static string Mods(IEnumerable<StatModifier> mods) =>
		string.Join(", ", mods.Select(m => FormattableString.Invariant($"{m.statToBoost} {m.modifyType} {m.amount}")));

	/// <summary>
	/// Ids are mapped to item names through PickupObjectDatabase, so the expectations read as names
	/// rather than numbers.
	/// </summary>
	static string Names(IEnumerable<int> ids) => string.Join(", ", ids.Select(id => PickupObjectDatabase.GetById(id).name));

	[Fact]
	public void StartRegistersTheFourItemsAndThreeSynergies()
	{
		Assert.Contains("<color=#AA0000>Items from CyroTor 0 v0.5.0 started successfully.</color>", Start());

		var items = new (string id, string name, string shortDesc, string longStart, PickupObject.ItemQuality quality, string mods)[]
		{
			("charm_vial", "Charm Vial", "Fairy Fluid", "Creates a pool of charming goop.", PickupObject.ItemQuality.A, "Coolness ADDITIVE 4"),
			("heart_chest", "Heart Chest", "Where the Heart Is", "Adds one heart container.", PickupObject.ItemQuality.COMMON, "Health ADDITIVE 1"),
			("travel_chest", "Travel Chest", "Upright Storage", "Greatly increases active item capacity", PickupObject.ItemQuality.B,
				"Coolness ADDITIVE 2, AdditionalItemCapacity ADDITIVE 3, MovementSpeed MULTIPLICATIVE 0.84"),
			("tarnisher_knapsack", "Tarnisher Knapsack", "NSFG", "Massively increases active item capacity", PickupObject.ItemQuality.S,
				"Coolness ADDITIVE 2, AdditionalItemCapacity ADDITIVE 6, RateOfFire MULTIPLICATIVE 0.6, ReloadSpeed MULTIPLICATIVE 1.4"),
		};
		foreach (var expected in items)
		{
			PickupObject item = Item<PickupObject>(expected.id);
			Assert.Equal((expected.name, expected.shortDesc, expected.quality, expected.mods),
				(item.itemName, item.shortDescription, item.quality, Mods(item.passiveStatModifiers)));
			Assert.StartsWith(expected.longStart, item.longDescription);
			// Every long description must finish with a full stop followed by a newline.
			Assert.EndsWith(".\n", item.longDescription);
		}
		Assert.Equal(22f, Item<Charm_Vial>("charm_vial").timeCooldown);

		// The synergy multipliers are reciprocals of the items' penalties. For example, 0.84 ×
		// 1.1904762 ≈ 1 restores Travel Chest's speed, while 0.6 × 1.6666666 ≈ 1 and 1.4 ×
		// 0.71428573 ≈ 1 undo the Knapsack's fire-rate and reload changes.
		var synergies = new (string name, string mandatory, string optional, string mods)[]
		{
			("Traveler's Heart", "Travel Chest, Heart Chest", "", "MovementSpeed MULTIPLICATIVE 1.1904762, Coolness ADDITIVE 3"),
			("Tarnished Traveler", "Tarnisher Knapsack, Travel Chest", "",
				"RateOfFire MULTIPLICATIVE 1.6666666, ReloadSpeed MULTIPLICATIVE 0.71428573, Coolness ADDITIVE 3"),
			("Bag of Holding", "Tarnisher Knapsack", "backpack, hidden_compartment, utility_belt", "AdditionalItemCapacity ADDITIVE 6"),
		};
		// Names are compared in registration order first, so the Zip below pairs each expectation
		// with the right synergy.
		Assert.Equal(synergies.Select(s => s.name), GameManager.Synergies.Select(s => s.NameKey));
		foreach (var (expected, synergy) in synergies.Zip(GameManager.Synergies))
			Assert.Equal((expected.mandatory, expected.optional, expected.mods),
				(Names(synergy.MandatoryItemIDs), Names(synergy.OptionalItemIDs), Mods(synergy.statModifiers)));
	}

	[Fact]
	public void AFailingItemSetupIsLoggedAndStopsTheItemsAfterIt()
	{
		// Emptying slot 205 makes Charm Vial's Init hit a null reference. The slot is refilled in
		// finally so later tests see the full database.
		PickupObject item205 = PickupObjectDatabase.Objects[205];
		PickupObjectDatabase.Objects[205] = null;
		string log;
		try { log = Start(); }
		finally { PickupObjectDatabase.Objects[205] = item205; }

		// Comparing against the runtime's own message keeps the check independent of its wording.
		Assert.Contains(new NullReferenceException().Message, log);
		Assert.Contains("at zaltaVik.Charm_Vial.Init()", log);
		Assert.DoesNotContain("started successfully", log);
		// Charm Vial's id was recorded before its setup failed, and no later item got registered.
		Assert.Equal(new[] { "torlavik:charm_vial" }, ItemBuilder.ConsoleIds.Keys);
	}

	[Fact]
	public void LogWithNoColourPrintsWhite()
	{
		Assert.Equal("<color=#FFFFFF>hello</color>", Console(() => Module.Log("hello")).TrimEnd());
	}

	[Fact]
	public void CharmVialThrowsACharmingCopyOfItem205sVial()
	{
		Start();
		GameObject original = ((SpawnObjectPlayerItem)PickupObjectDatabase.GetById(205)).objectToSpawn;
		GameObject thrown = Item<Charm_Vial>("charm_vial").objectToSpawn;
		Assert.NotSame(original, thrown);
		// Item 205's own vial still holds Poison goop, which shows the Charm Vial changed a copy,
		// not the original.
		Assert.Same(GoopDatabase.Poison, original.GetComponent<ThrownGoopItem>().goop);
		ThrownGoopItem goop = thrown.GetComponent<ThrownGoopItem>();
		Assert.Equal((GoopDatabase.Charm, "Burst"), (goop.goop, goop.burstAnim));

		tk2dSpriteAnimator animator = thrown.GetComponent<tk2dSpriteAnimator>();
		tk2dSpriteAnimationClip toss = animator.Library.clips[animator.defaultClipId];
		tk2dSpriteAnimationClip burst = animator.Library.clips.Last(clip => clip.name == "Burst");
		Assert.Equal(("Toss", 6f, tk2dSpriteAnimationClip.WrapMode.Loop), (toss.name, toss.fps, toss.wrapMode));
		Assert.Equal((9f, tk2dSpriteAnimationClip.WrapMode.Once), (burst.fps, burst.wrapMode));
		Assert.Equal(Enumerable.Range(1, 7).Select(i => $"charm_vial_throw_00{i}"), toss.frames.Select(f => f.spriteCollection.spriteDefinitions[f.spriteId].name));
		Assert.Equal(Enumerable.Range(1, 5).Select(i => $"charm_vial_smash_00{i}"), burst.frames.Select(f => f.spriteCollection.spriteDefinitions[f.spriteId].name));
		// The 16-pixel placeholder frames are one unit wide, so centred they reach half a unit each way.
		foreach (tk2dSpriteAnimationFrame frame in burst.frames)
			Assert.Equal(new[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(-0.5f, 0.5f), new Vector2(0.5f, 0.5f) },
				frame.spriteCollection.spriteDefinitions[frame.spriteId].positions);
	}

	[Fact]
	public void TravelChestCanNeverBeUsed()
	{
		Start();
		Assert.False(Item<Travel_Chest>("travel_chest").CanBeUsed(new GameObject("Player").AddComponent<PlayerController>()));
	}

	[Fact]
	public void TarnisherKnapsackIsWornTurnedToThePlayersFacing()
	{
		Start();
		Tarnisher_Knapsack knapsack = Item<Tarnisher_Knapsack>("tarnisher_knapsack");
		PlayerController player = new GameObject("Player").AddComponent<PlayerController>();
		player.CenterPosition = new Vector2(3, 4);
		knapsack.Pickup(player);
		tk2dSprite banner = knapsack.banner;
		Assert.Equal(0.07f, banner.HeightOffGround);

		// Each tuple pairs a facing angle with the expected equip-sprite number and offset field.
		// For example, 0° gives sprite 4 at the centre (3, 4) plus rightOffset.
		foreach (var (facing, sprite, offset) in new[] { (0f, 4, knapsack.rightOffset), (135f, 5, knapsack.upLeftOffset), (-90f, 2, knapsack.downOffset) })
		{
			player.FacingDirection = facing;
			knapsack.Update();
			Assert.Equal($"tarnisher_knapsack_equip_00{sprite}", banner.Collection.spriteDefinitions[banner.spriteId].name);
			Assert.Equal(player.CenterPosition + offset, banner.position);
			Assert.False(banner.hidden);
		}
		// A dodge roll hides the banner unless visibleDuringRoll is set.
		player.IsDodgeRolling = true;
		knapsack.Update();
		Assert.True(banner.hidden);
		knapsack.visibleDuringRoll = true;
		knapsack.Update();
		Assert.False(banner.hidden);

		// Dropping the knapsack also clears its banner reference.
		knapsack.Drop(player);
		Assert.Null(knapsack.banner);
	}
}
