// Stand-in for the game's own classes (Assembly-CSharp) and its tk2d sprite toolkit: plain fields and
// the few methods that the plug-in calls, with no game logic. The game's data that the plug-in reads
// (item 205, the items that a synergy names, the list of synergies, the goops) is plain data here.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	/// <summary>The started GameManager; null until one starts.</summary>
	public static GameManager Instance;
	/// <summary>The game's list of synergies.</summary>
	public static readonly List<AdvancedSynergyEntry> Synergies = new List<AdvancedSynergyEntry>();
	internal static event Action<GameManager> Started;

	public void Start()
	{
		Instance = this;
		Action<GameManager> started = Started;
		Started = null;
		started?.Invoke(this);
	}
}

public class PlayerController : MonoBehaviour
{
	/// <summary>The facing angle in degrees: 0 is right, 90 up.</summary>
	public float FacingDirection;
	public bool IsDodgeRolling;
	public Vector2 CenterPosition;
}

public class PickupObject : MonoBehaviour
{
	public enum ItemQuality { COMMON, B, A, S }

	public int PickupObjectId;
	public string itemName, shortDescription, longDescription;
	public ItemQuality quality;
	public bool IgnoredByRat, ClearIgnoredByRatFlagOnPickup, CanBeDropped;
	public List<StatModifier> passiveStatModifiers = new List<StatModifier>();
}

public class PlayerItem : PickupObject
{
	public float timeCooldown;

	public virtual bool CanBeUsed(PlayerController user) => true;
}

public class SpawnObjectPlayerItem : PlayerItem
{
	public float tossForce;
	public GameObject objectToSpawn;
}

public class PassiveItem : PickupObject
{
	public PlayerController Owner;

	public virtual void Pickup(PlayerController player) { Owner = player; }
	public virtual void Drop(PlayerController player) { Owner = null; }
}

public class BasicStatPickup : PassiveItem
{
	public bool IsMasteryToken, ItemSpansBaseQualityTiers, ItemRespectsHeartMagnificence;
}

public class PickupObjectDatabase
{
	/// <summary>The game's items, each at the index of its pickup id.</summary>
	public static readonly List<PickupObject> Objects = new List<PickupObject>(new PickupObject[205]);

	static PickupObjectDatabase()
	{
		GameObject thrown = new GameObject("thrown poison vial");
		thrown.AddComponent<ThrownGoopItem>().goop = GoopDatabase.Poison;
		thrown.AddComponent<tk2dSpriteAnimator>().Library = new tk2dSpriteAnimation
		{
			clips = new[] { new tk2dSpriteAnimationClip { name = "throw" } }
		};
		Add<SpawnObjectPlayerItem>("poison_vial").objectToSpawn = thrown;
		Add<PassiveItem>("backpack");
		Add<PassiveItem>("hidden_compartment");
		Add<PassiveItem>("utility_belt");
	}

	static T Add<T>(string name) where T : PickupObject, new()
	{
		T item = new GameObject(name).AddComponent<T>();
		item.PickupObjectId = Objects.Count;
		Objects.Add(item);
		return item;
	}

	public static PickupObject GetById(int id) => id < Objects.Count ? Objects[id] : null;
}

public class PlayerStats
{
	public enum StatType { MovementSpeed, RateOfFire, Health, Coolness, ReloadSpeed, AdditionalItemCapacity }
}

public class StatModifier
{
	public enum ModifyMethod { ADDITIVE, MULTIPLICATIVE }

	public PlayerStats.StatType statToBoost;
	public float amount;
	public ModifyMethod modifyType;
}

public class AdvancedSynergyEntry
{
	public string NameKey;
	public List<int> MandatoryItemIDs, OptionalItemIDs;
	public List<StatModifier> statModifiers;
}

public class GoopDefinition : UnityEngine.Object { }

/// <summary>The game's goops.</summary>
public static class GoopDatabase
{
	public static readonly GoopDefinition Poison = new GoopDefinition { name = "poison goop" };
	public static readonly GoopDefinition Charm = new GoopDefinition { name = "charm goop" };
}

public class ThrownGoopItem : MonoBehaviour
{
	public GoopDefinition goop;
	public string burstAnim;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public string spriteCollectionName;
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	public int GetSpriteIdByName(string name) => Array.FindIndex(spriteDefinitions, definition => definition.name == name);
}

public class tk2dSpriteDefinition
{
	public string name;
	/// <summary>The corners, in game units: lower left, lower right, upper left, upper right.</summary>
	public Vector2[] positions = new Vector2[4];
}

public class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

	public tk2dSpriteCollectionData Collection;
	public int spriteId;
	public Vector2 position;
	public float HeightOffGround;
	public bool hidden;

	/// <summary>
	/// This stub only records the collection and the sprite id, whereas tk2d's SetSprite also
	/// changes the sprite that is drawn and rebuilds its mesh to match the new definition.
	/// </summary>
	public void SetSprite(tk2dSpriteCollectionData collection, int id) { Collection = collection; spriteId = id; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	public int defaultClipId;
}

public class tk2dSpriteAnimation
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string name;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps;
	public WrapMode wrapMode;
}

public class tk2dSpriteAnimationFrame
{
	public tk2dSpriteCollectionData spriteCollection;
	public int spriteId;
}
